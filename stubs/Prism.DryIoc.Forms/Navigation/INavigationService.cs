// Stand-in for Prism's INavigationService.
using System.Threading.Tasks;

namespace Prism.Navigation
{
    public interface INavigationService
    {
        Task NavigateAsync(string name, INavigationParameters parameters = null);

        Task GoBackAsync(INavigationParameters parameters = null);
    }
}
