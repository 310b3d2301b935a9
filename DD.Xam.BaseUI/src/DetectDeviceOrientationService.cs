/*
 * Reports whether the Android default display is turned sideways: a 90 or 270 degree rotation
 * counts as landscape, and any other rotation as portrait.
 */
using Android.Runtime;

namespace RENLAVO.Xam.BaseUI
{
    public static class DetectDeviceOrientationService
    {
        public static DeviceOrientations GetOrientation()
        {
            // JavaCast converts the returned Java object to the window manager interface, whose
            // default display gives the current rotation.
            var orientation = Android.App.Application.Context.GetSystemService(Android.Content.Context.WindowService).JavaCast<Android.Views.IWindowManager>().DefaultDisplay.Rotation;
            if (orientation == Android.Views.SurfaceOrientation.Rotation90 ||
                orientation == Android.Views.SurfaceOrientation.Rotation270)
                return DeviceOrientations.Landscape;
            // Rotation0 and Rotation180 end up here.
            return DeviceOrientations.Portrait;
        }
    }
}
