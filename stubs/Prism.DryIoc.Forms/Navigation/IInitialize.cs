// Stand-in for Prism's IInitialize: called once on the view model of a page when it is first shown.
namespace Prism.Navigation
{
    public interface IInitialize
    {
        void Initialize(INavigationParameters parameters);
    }
}
