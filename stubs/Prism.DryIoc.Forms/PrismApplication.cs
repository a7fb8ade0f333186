// Stand-in for Prism.DryIoc.Forms' PrismApplication: fills the container, then starts the app.
using Prism.Events;
using Prism.Ioc;
using Prism.Navigation;
using Prism.Services.Dialogs;
using Xamarin.Forms;

namespace Prism.DryIoc
{
    public abstract class PrismApplication : Application
    {
        /// <summary>
        /// The container of the app created last; views and view models are made through it.
        /// </summary>
        internal static ContainerRegistry Container { get; private set; }

        protected INavigationService NavigationService { get; } = new PageNavigationService();

        protected PrismApplication(IPlatformInitializer initializer)
        {
            Container = new ContainerRegistry();
            Container.RegisterSingleton<IEventAggregator, EventAggregator>();
            Container.RegisterSingleton<IDialogService, DialogService>();
            Container.Register<INavigationService, PageNavigationService>();
            initializer?.RegisterTypes(Container);
            RegisterTypes(Container);
            Container.Build();
            OnInitialized();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }
}
