/*
 * View model for a page whose only action is going back. BackPageCommand pops the current page
 * through the navigation service inherited from ViewModelBase.
 */
using Prism.Commands;
using Prism.Navigation;
using System;

namespace EldaTra.ViewModels
{
    public class TermsConditionsPageViewModel : ViewModelBase
    {
        DelegateCommand _backPageCommand;
        public DelegateCommand BackPageCommand => _backPageCommand ?? (_backPageCommand = new DelegateCommand(ExecuteBackPageCommand));

        async void ExecuteBackPageCommand() => await NavigationService.GoBackAsync();

        public TermsConditionsPageViewModel (INavigationService navigationService) : base (navigationService)
        {

        }
    }
}
