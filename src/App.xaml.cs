/*
 * Bootstraps the Prism app: dialogs and pages are registered with the container, then
 * initialization loads the XAML, stores the notification and database service instances in static
 * properties, and opens the login page inside a navigation page.
 */
using Plugin.LocalNotifications;
using Prism;
using Prism.DryIoc;
using Prism.Ioc;
using EldaTra.Views;
using EldaTra.ViewModels;
using EldaTra.Services;
using Xamarin.Forms;

namespace EldaTra
{
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Set in OnInitialized, so it is null until then; the setter is private, so only this
        /// class assigns it.
        /// </summary>
        public static NotificationsService Notifications { get; private set; }
        internal static DbService Db { get; private set; }
        
        /// <summary>
        /// Passes a null platform initializer to the base constructor.
        /// </summary>
        public App() : this(null) { }

        public App(IPlatformInitializer initializer) : base(initializer) {}

        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override async void OnInitialized()
        {
            InitializeComponent();

            Notifications = NotificationsService.Instance;
            Db = DbService.Instance;

            // The path shows LoginPage inside a NavigationPage, so both must be registered for
            // navigation in RegisterTypes.
            await NavigationService.NavigateAsync("NavigationPage/LoginPage");
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            //dialogs
            containerRegistry.RegisterDialog<ErrorDialog, ErrorDialogViewModel>();
            containerRegistry.RegisterDialog<InfoDialog, InfoDialogViewModel>();

            //Navigation
            containerRegistry.RegisterForNavigation<NavigationPage>();
            //Pages
            containerRegistry.RegisterForNavigation<LoginPage, LoginPageViewModel>();
            containerRegistry.RegisterForNavigation<NotificationsPage, NotificationsPageViewModel>();
            // Registered as a dialog rather than a page, so it is opened through the dialog
            // service, not navigation.
            containerRegistry.RegisterDialog<BusyPopUpPage, BusyPopUpPageViewModel>();
            containerRegistry.RegisterForNavigation<HomePage, HomePageViewModel>();
            containerRegistry.RegisterForNavigation<TermsConditionsPage, TermsConditionsPageViewModel>();
        }
    }
}
