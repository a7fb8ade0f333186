// Stand-in for Prism's page navigation service: "Root/Page" sets the app's MainPage, a single name
// pushes that page on the NavigationPage of the page this service belongs to.
using System;
using System.Linq;
using System.Threading.Tasks;
using Prism.DryIoc;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public class PageNavigationService : INavigationService
    {
        /// <summary>
        /// Handed from GoBackAsync to the Popped handler, which also runs for the back button.
        /// </summary>
        static INavigationParameters _backParameters;

        internal Page Page { get; set; }

        public async Task NavigateAsync(string name, INavigationParameters parameters = null)
        {
            parameters = parameters ?? new NavigationParameters();
            var from = (Application.Current.MainPage as NavigationPage)?.CurrentPage;
            var segments = name.Split('/');
            var shown = (Page)PrismApplication.Container.CreateView(segments.Last());
            if (segments.Length > 1)
            {
                var root = (NavigationPage)PrismApplication.Container.CreateView(segments[0]);
                root.Popped += OnPopped;
                Application.Current.MainPage = root;
                // Here any slash makes the first segment the new MainPage, whereas Prism resets
                // the stack only for an absolute path starting with "/".
                await root.PushAsync(shown);
            }
            else
            {
                await Page.Navigation.PushAsync(shown);
            }
            Raise<INavigationAware>(from, viewModel => viewModel.OnNavigatedFrom(parameters));
            // In this stub, Initialize runs after the push; Prism calls it before the page is
            // shown.
            Raise<IInitialize>(shown, viewModel => viewModel.Initialize(parameters));
            Raise<INavigationAware>(shown, viewModel => viewModel.OnNavigatedTo(parameters));
        }

        public Task GoBackAsync(INavigationParameters parameters = null)
        {
            _backParameters = parameters;
            return Page.Navigation.PopAsync();
        }

        static void OnPopped(object sender, NavigationEventArgs e)
        {
            var parameters = _backParameters ?? new NavigationParameters();
            _backParameters = null;
            Raise<INavigationAware>(e.Page, viewModel => viewModel.OnNavigatedFrom(parameters));
            Raise<IDestructible>(e.Page, viewModel => viewModel.Destroy());
            Raise<INavigationAware>(((NavigationPage)sender).CurrentPage, viewModel => viewModel.OnNavigatedTo(parameters));
        }

        static void Raise<T>(Page page, Action<T> action)
        {
            if (page?.BindingContext is T viewModel)
            {
                action(viewModel);
            }
        }
    }
}
