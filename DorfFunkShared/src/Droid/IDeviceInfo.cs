namespace DorfFunkShared.Droid
{
    /// <summary>
    /// The phone's model, system version, battery and camera permission, as the platform reports
    /// them.
    /// </summary>
    public interface IDeviceInfo
    {
        string GetModel();

        string GetSystemVersion();

        int GetBatteryLevel();

        bool IsBatterySavingEnabled();

        bool CheckCameraPermission();
    }
}
