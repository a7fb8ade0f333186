namespace EldaTra.Services
{
    /// <summary>
    /// Given by the platform: identifies this device to the HRMS server.
    /// </summary>
    public interface IDeviceInfo
    {
        string GetDeviceId();
    }
}
