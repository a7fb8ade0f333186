/*
 * Page view model that only hands navigation to ViewModelBase.
 */
using Prism.Navigation;

namespace EldaTra.ViewModels
{
    public class HomePageViewModel : ViewModelBase
    {
        public HomePageViewModel(INavigationService navigationService) : base(navigationService)
        {
        }
    }
}
