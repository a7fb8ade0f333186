// Part of the phone stand-in: registers the phone's own services, as the platform project does.
using EldaTra.Services;
using Prism;
using Prism.Ioc;

namespace DeviceHost
{
    public class PlatformInitializer : IPlatformInitializer
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IDeviceInfo, DeviceInfo>();
            containerRegistry.RegisterSingleton<INotificationManager, NotificationManager>();
        }
    }
}
