// Stand-in for Prism.Forms' IPlatformInitializer: the platform registers its own services.
using Prism.Ioc;

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }
}
