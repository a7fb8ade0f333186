/*
 * Closes the busy dialog from anywhere: publishing CloseDlgEvent on App.Notifications.Events
 * raises RequestClose, with no parameters.
 */
using System;
using Prism.Services.Dialogs;
using EldaTra.Events;

namespace EldaTra.ViewModels
{
    /// <summary>
    /// The busy dialog stays open until CloseDlgEvent is published.
    /// </summary>
    public class BusyPopUpPageViewModel : IDialogAware
    {
        public event Action<IDialogParameters> RequestClose;

        public BusyPopUpPageViewModel()
        {
            // Subscribes in the constructor, so each instance listens from creation.
            App.Notifications.Events.GetEvent<CloseDlgEvent>().Subscribe(CloseDialog);
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
        }

        void CloseDialog() => RequestClose?.Invoke(null);
    }
}
