// Stand-in for Prism's INavigationAware: called on the view models of the pages left and shown.
namespace Prism.Navigation
{
    public interface INavigationAware
    {
        void OnNavigatedFrom(INavigationParameters parameters);

        void OnNavigatedTo(INavigationParameters parameters);
    }
}
