// Stand-in for Prism's IContainerRegistry.
using Xamarin.Forms;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        void Register<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;

        void RegisterSingleton<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;

        void RegisterForNavigation<TView>() where TView : Page;

        void RegisterForNavigation<TView, TViewModel>() where TView : Page;

        void RegisterDialog<TView, TViewModel>() where TView : View;
    }
}
