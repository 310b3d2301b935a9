/*
 * Logs a snapshot of memory use. It first reports the managed heap size from the .NET GC, then
 * Java runtime figures for maximum, allocated, free and used memory, plus two percentages. Every
 * byte count is converted to megabytes by dividing by 1024 twice.
 */
using Android.App;

using de.bravavex.vellania.dd.BaseComponents;

using Java.Lang;

using System;

using Debug = System.Diagnostics.Debug;
namespace RENLAVO.AppComponents.Utils
{
	public class MemoryLogger
	{
		public static void LogMemoryStats()
		{
			// Passing false returns the current estimate without forcing a collection first.
			var memoryManaged = GC.GetTotalMemory(false) / 1024.0f / 1024.0f;
			Logger.Debug("GC - Number of bytes thought to be allocated in managed memory: " + memoryManaged + " MB");

			float maxMemory = Runtime.GetRuntime().MaxMemory() / 1024f / 1024f;
			float totalMemory = Runtime.GetRuntime().TotalMemory() / 1024f / 1024f;
			float freeMemory = Runtime.GetRuntime().FreeMemory() / 1024f / 1024f;
			// Used memory is the allocated heap minus its free part. For example, 64 MB total and
			// 16 MB free gives 48 MB used, which is 75 % of total.
			float usedMemory = totalMemory - freeMemory;

			//Cals for ratio of memory
			float ratioMemory = (usedMemory / totalMemory) * 100;
			// This ratio relates the same used amount to the heap limit. For example, 48 MB of a
			// 256 MB maximum is 18.75 %.
			float ratioMemoryFromMax = (usedMemory / maxMemory) * 100;

			Logger.Debug("Android memory stats" + Environment.NewLine + "Used memory from allocated memory: " + usedMemory + " MB"
			                                               + Environment.NewLine + "Free memory from allocated memory: " + freeMemory +
			                                               " MB" + Environment.NewLine
			                                               + "Total allocated memory: " + totalMemory + " MB" + Environment.NewLine
			                                               + "Max memory available that could be allocated: " +
			                                               maxMemory + " MB" + Environment.NewLine
			                                               + "% of used memory from total allocated memory: " +
			                                               ratioMemory + " %" + Environment.NewLine
			                                               + "% of used memory from max memory: " + ratioMemoryFromMax +
			                                               " %" + Environment.NewLine);
		}
	}
}
