using System;
using Prism.Mvvm;
using Prism.Services.Dialogs;

namespace EldaTra.ViewModels
{
    /// <summary>
    /// Shows the "message" parameter. The dialog closes on a tap outside it.
    /// </summary>
    public class ErrorDialogViewModel : BindableBase, IDialogAware
    {
        string _message;

        public string Message { get => _message; set => SetProperty(ref _message, value); }

        public event Action<IDialogParameters> RequestClose;

        public void OnDialogOpened(IDialogParameters parameters)
        {
            Message = parameters.GetValue<string>("message");
        }
    }
}
