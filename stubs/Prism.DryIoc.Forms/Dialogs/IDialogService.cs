// Stand-in for Prism's IDialogService.
namespace Prism.Services.Dialogs
{
    public interface IDialogService
    {
        void ShowDialog(string name, IDialogParameters parameters = null);
    }
}
