// Stand-in for Prism's IDialogAware: a dialog's view model, told when it opens; it closes its dialog
// by raising RequestClose.
using System;

namespace Prism.Services.Dialogs
{
    public interface IDialogAware
    {
        event Action<IDialogParameters> RequestClose;

        void OnDialogOpened(IDialogParameters parameters);
    }
}
