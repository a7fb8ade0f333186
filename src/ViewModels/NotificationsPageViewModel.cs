/*
 * Shows one-time passcode messages that arrive through NotifyEvent, both as a newest-first list
 * and as local notifications. It also offers sign-out and a link to the terms page. The
 * constructor subscribes to the event and Destroy unsubscribes. Sign-out closes the connection and
 * goes back with a SignOut parameter, which the login page reads to return to PIN validation.
 */
using Prism.Commands;
using Prism.Navigation;
using EldaTra.Events;
using EldaTra.Models;
using EldaTra.Services;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Xamarin.Forms;
using Plugin.LocalNotifications;

namespace EldaTra.ViewModels
{
    public class NotificationsPageViewModel : ViewModelBase
    {
      readonly INotificationManager _notificationManager;

        ObservableCollection<NotificationItem> _lstNotifyItems;

        public ObservableCollection<NotificationItem> LstNotifyItems { get => _lstNotifyItems; set => SetProperty(ref _lstNotifyItems, value); }

        DelegateCommand _btnSignOutCommand, _lblTermsCommand;

        public DelegateCommand BtnSignOutCommand => _btnSignOutCommand ?? (_btnSignOutCommand = new DelegateCommand(ExecuteBtnSignOutCommand));
     
        void ExecuteBtnSignOutCommand()
        {
            // Not awaited, so the back navigation starts before the close completes.
            App.Notifications.CloseConnectionAsync();
            // The SignOut key is all that matters to the login page. The value it carries is not
            // read there.
            NavigationService.GoBackAsync(new NavigationParameters { {"SignOut", true } });
         
        }

        public DelegateCommand LblTermsCommand => _lblTermsCommand ?? (_lblTermsCommand = new DelegateCommand(ExecuteLblTermsCommand));

       
        public NotificationsPageViewModel (INavigationService navigationService, INotificationManager notificationManager) : base (navigationService)
        {

            _notificationManager = notificationManager;
          
            LstNotifyItems = new ObservableCollection<NotificationItem>();

            App.Notifications.Events.GetEvent<NotifyEvent>().Subscribe(NotifyMessage);
        }

        /// <summary>
        /// The page is gone, so its passcodes are no longer listed or notified.
        /// </summary>
        public override void Destroy()
        {
            App.Notifications.Events.GetEvent<NotifyEvent>().Unsubscribe(NotifyMessage);
        }
      
        void NotifyMessage(string message)
        {
            // The handler may run off the UI thread, so the list and the notification are updated
            // on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // A fixed en-US culture keeps the 12-hour time and the AM/PM marker the same on
                // every device locale.
                var item = new NotificationItem { Message = message, Title = "OTP " + DateTime.Now.ToString("dd-MM-yy hh:mm:ss tt", new CultureInfo("en-US")) };
                CrossLocalNotifications.Current.Show(message, item.Title);
                // Inserting at index 0 keeps the newest passcode at the top of the list.
                LstNotifyItems.Insert(0,item);
               
            });
        }

        async void ExecuteLblTermsCommand()
        {
            await NavigationService.NavigateAsync("TermsConditionsPage");
        }
    }
}
