// Part of the phone stand-in: the platform's system resources, of which the app uses none.
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DeviceHost
{
    public class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
