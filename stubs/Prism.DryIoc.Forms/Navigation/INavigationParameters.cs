// Stand-in for Prism's INavigationParameters.
namespace Prism.Navigation
{
    public interface INavigationParameters
    {
        bool ContainsKey(string key);
    }
}
