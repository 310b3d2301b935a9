/*
 * Reads the installed package's version name from Android, and the device model and OS release
 * strings. The two device methods return an empty string instead of null or empty.
 */
using System;

using Android.App;
using Android.Content.PM;

namespace RENLAVO.AppComponents
{
	public static class CheckVersionHelper
	{
		public static string GetVersion()
		{
			// Flags 0 asks only for basic package info, which is enough for the version name.
			PackageInfo info = Android.App.Application.Context.ApplicationContext.PackageManager.GetPackageInfo(Android.App.Application.Context.ApplicationContext.PackageName, 0);
			return info.VersionName;
		}

		public static string GetModel()
		{
			if (!string.IsNullOrEmpty(Android.OS.Build.Model))
			{
				return Android.OS.Build.Model;
			}
			else return String.Empty;
		}

		public static string GetSystemVersion()
		{
			if(!string.IsNullOrEmpty(Android.OS.Build.VERSION.Release))
			{
				return Android.OS.Build.VERSION.Release;
			}
			else return String.Empty;
		}
	}
}
