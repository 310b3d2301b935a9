/*
 * Reads total device RAM from ActivityManager memory info and returns it in whole megabytes,
 * dividing bytes by 1048576 (1024 × 1024).
 */
using System.Runtime;

using Android.App;
using Android.Content;

using Java.Lang;

namespace RENLAVO.AppComponents.Utils
{
	public static class MemoryUtils
	{
		public static long GetDeviceRamSizeInMB()
		{
			var actMgr = Application.Context.GetSystemService(Context.ActivityService) as ActivityManager;
			var memInfo = new ActivityManager.MemoryInfo();
			actMgr?.GetMemoryInfo(memInfo);
			var totalMemory = memInfo.TotalMem;
			return totalMemory / 1048576L;
		}
	}
}
