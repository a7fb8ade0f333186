/*
 * Drives a login page that switches between an email-and-password form and a PIN form, using the
 * _step field as a small state machine. With nothing stored, step 0 logs in with email and
 * password, and step 1 registers a PIN and saves a local device record. Later launches start at
 * step 2, which validates the stored email together with the entered PIN. Forgot-PIN goes back to
 * step 0, and submit then turns that into step 3, which logs in again, deletes the local record
 * and returns to PIN registration. AlertEvent results go to AlertMessage, which opens
 * NotificationsPage once App.Notifications reports it is connected.
 */
using System;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services.Dialogs;
using EldaTra.Models;
using EldaTra.Events;
using EldaTra.Controls;
using EldaTra.Services;

namespace EldaTra.ViewModels
{
    public class LoginPageViewModel : ViewModelBase
    {
        readonly IDeviceInfo _deviceInfo;
        readonly IDialogService _dialogService;
        /// <summary>
        /// 0 is email/password login, 1 is PIN registration, 2 is PIN validation, and 3 is login
        /// for a PIN reset. Cancel sets 4, which LoginAsync's last branch handles the same way as
        /// 2.
        /// </summary>
        byte _step = 0;
        string _empId, _password, _buttonText, _loginSubTitle;
        bool _isEmpIdVisible, _isPasswordVisible, _isPinVisible, _isForgotVisible, _isBtnCancelVisible, _isBtnSubmitEnabled;
        PinViewType _pinView;
        string _loginImage;
        readonly Regex _emailRegex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$");
        
        /// <summary>
        /// True means the password is masked. The starting glyph in _passwordIcon is the one
        /// ExecutePasswordTappedIcon pairs with the masked state.
        /// </summary>
        bool _isPassword = true;
        string _passwordIcon = "\uF06E";

        DelegateCommand _btnSubmitCommand, _btnCancelCommand, _forgotPinCommand, _passwordTappedIcon, _lblTermsCommand;


        public PinViewType PinView { get => _pinView; set => SetProperty(ref _pinView, value); }

        public bool IsBtnSubmitEnabled { get => _isBtnSubmitEnabled; set => SetProperty(ref _isBtnSubmitEnabled, value); }

        public bool IsPinVisible { get => _isPinVisible; set => SetProperty(ref _isPinVisible, value); }

        public bool IsPasswordVisible { get => _isPasswordVisible; set => SetProperty(ref _isPasswordVisible, value); }
        
        public bool IsEmpIdVisible { get => _isEmpIdVisible; set => SetProperty(ref _isEmpIdVisible, value); }

        public string EmpId { get => _empId; set => SetProperty(ref _empId, value); }

        public string Password { get => _password; set => SetProperty(ref _password, value); }

        public bool IsForgotVisible { get => _isForgotVisible; set => SetProperty(ref _isForgotVisible, value); }

        public bool IsBtnCancelVisible { get => _isBtnCancelVisible; set => SetProperty(ref _isBtnCancelVisible, value); }

        public string ButtonText { get => _buttonText; set => SetProperty(ref _buttonText, value); }

        public bool IsPassword { get => _isPassword; set => SetProperty(ref _isPassword, value); }

        public string PasswordIcon { get => _passwordIcon; set => SetProperty(ref _passwordIcon, value); }

        public string LoginImage { get => _loginImage; set => SetProperty(ref _loginImage, value); }

        public string LoginSubTitle { get => _loginSubTitle; set => SetProperty(ref _loginSubTitle, value); }

        /// <summary>
        /// Each command is built on the first read and then cached, so the bound view always gets
        /// the same instance.
        /// </summary>
        public DelegateCommand BtnSubmitCommand => _btnSubmitCommand ?? (_btnSubmitCommand = new DelegateCommand(ExecuteBtnSubmitCommand));

        public DelegateCommand BtnCancelCommand => _btnCancelCommand ?? (_btnCancelCommand = new DelegateCommand(ExecuteBtnCancelCommand));

        public DelegateCommand ForgotPinCommand => _forgotPinCommand ?? (_forgotPinCommand = new DelegateCommand(ExecuteForgotPinCommand));

        public DelegateCommand PasswordTappedIcon => _passwordTappedIcon ?? (_passwordTappedIcon = new DelegateCommand(ExecutePasswordTappedIcon));
        
        private void ExecutePasswordTappedIcon()
        {
            IsPassword = !IsPassword;
            // The glyph is chosen from the new IsPassword value, so the icon and the masking never
            // drift apart.
            PasswordIcon = IsPassword ? "\uF06E" : "\uF070";
        }
        public DelegateCommand LblTermsCommand => _lblTermsCommand ?? (_lblTermsCommand = new DelegateCommand(ExecuteLblTermsCommandAsync));

        public LoginPageViewModel(INavigationService navigationService, IDeviceInfo deviceInfo, IDialogService dialogService) : base(navigationService)
        {
            PinView = new PinViewType();
            _dialogService = dialogService;
            _deviceInfo = deviceInfo;

            // The subscription is made before anything can trigger a result, so AlertMessage
            // receives the outcomes of connecting and logging in.
            App.Notifications.Events.GetEvent<AlertEvent>().Subscribe(AlertMessage);

            // Not awaited, so the constructor goes on while the connection is still being set up.
            App.Notifications.ConnectAsync();

            LoadLoginDetails();

            // Asks subscribers to focus the entry named EntPin1.
            App.Notifications.Events.GetEvent<EntryFocusEvent>().Publish("EntPin1");


        }
        public override void OnNavigatedTo(INavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
            // Returning to this page always starts with an empty PIN and the focus on EntPin1.
            PinView.Clear();
            App.Notifications.Events.GetEvent<EntryFocusEvent>().Publish("EntPin1");
            if (parameters.ContainsKey("SignOut"))
            {
                // The SignOut parameter from the notifications page's sign-out goes straight to
                // PIN validation. The submit handler rereads the stored record before that runs.
                _step = 2;
            }
        }

        void LoadLoginDetails()
        {
            IsBtnSubmitEnabled = true;
            _step = 0;
            EmpId = Password = string.Empty;
            // Both credential fields show exactly when no device record is stored. The PIN form is
            // their opposite.
            IsEmpIdVisible = IsPasswordVisible = !App.Db.IsDeviceInfoExist();
            IsPinVisible = !IsEmpIdVisible;
            ButtonText = "Submit";
            LoginImage = "login_Graphic";
            LoginSubTitle = "Login";
            if (IsPinVisible)
            {
                LoginSubTitle = "Welcome to HRMS";
                LoginImage = "otp";
                IsForgotVisible = IsBtnCancelVisible = false;
                var deviceKey = App.Db.GetDeviceInfo();
                // A store that reports a record but returns none shows an error. _step is then
                // left at 0 and Forgot is hidden.
                if (deviceKey == null)
                {
                    _dialogService.ShowDialog(Constants.ErrorDialog, new DialogParameters{{"message", "Saved data corrupted"} });
                    IsForgotVisible = false;
                    return;
                }
                // Cached so that LoginAsync's validation branch can send the stored Email.
                App.Db.DeviceKey = deviceKey;
                IsForgotVisible = true;
                _step = 2;
            }
        }
        async void NavigateToMainPageAsync()
        {
            await NavigationService.NavigateAsync("NotificationsPage");
        }
        void AlertMessage(string message)
        {
            try
            {
                // Every alert re-enables submit, including login failures that LoginAsync hands
                // over directly.
                IsBtnSubmitEnabled = true;
                if (App.Notifications.IsConnected)
                {
                    // Navigation is queued onto the UI thread, because the event may be raised
                    // elsewhere.
                    Device.BeginInvokeOnMainThread(NavigateToMainPageAsync);
                }
                else if (message == "Connection closed")
                {
                    _dialogService.ShowDialog(Constants.InfoDialog, new DialogParameters { { "message", "Signout successfully" } });
                }
                else
                {
                    _dialogService.ShowDialog(Constants.ErrorDialog, new DialogParameters { { "message", message } });
                }
            }
            catch (Exception e)
            {
                _dialogService.ShowDialog(Constants.ErrorDialog, new DialogParameters { { "message", e.Message } });
            }
        }
        void ExecuteBtnSubmitCommand()
        {
            // Validate has already shown its own message when it returns false.
            if (!Validate())
            {
                return;
            }
            else
            {
                // Reread on every submit so that the step decision below and the validation branch
                // see the current store.
                App.Db.DeviceKey = App.Db.GetDeviceInfo();
                // Step 0 with a stored record can only come from Forgot-PIN, so the login becomes
                // a reset (step 3).
                if (App.Db.DeviceKey != null && _step == 0)
                {
                    _step = 3;
                   // Not awaited. The return only keeps LoginAsync from being started a second
                   // time.
                   LoginAsync();
                   return;
                }
               LoginAsync();
     
            }
        }
       /// <summary>
       /// async void, so exceptions must be caught here. Submit stays disabled until the submit
       /// is done, whichever way it ends.
       /// </summary>
       async void LoginAsync()
        {
            try
            {             
                IsBtnSubmitEnabled = false;

                if (_step == 0)
                {
                    _dialogService.ShowDialog(Constants.BusyPage);

                    var result = await App.Notifications.LoginAsync(EmpId, Password);

                    // Closes the busy dialog before the result is examined, so it closes on both
                    // success and failure.
                    App.Notifications.Events.GetEvent<CloseDlgEvent>().Publish(); //close dlg

                    if (result != null)
                    {
                        // AlertMessage re-enables submit and shows the message. _step stays 0, so
                        // the next submit retries the login.
                        AlertMessage(result);
                        return;
                    }

                    IsEmpIdVisible = IsPasswordVisible = false;
                    IsPinVisible = true;
                    ButtonText = "Submit";
                    LoginSubTitle = "Welcome to HRMS";
                    LoginImage = "otp";
                    // The next submit registers the PIN typed into the form now being shown.
                    _step = 1;
                }
                else if (_step == 1)
                {
                    _dialogService.ShowDialog(Constants.BusyPage);

                    // The server registers the PIN first. The local record is saved only after
                    // this returns null.
                    var resultPin = await App.Notifications.GeneratePinAsync(EmpId, PinView.ToString(), _deviceInfo.GetDeviceId());

                    App.Notifications.Events.GetEvent<CloseDlgEvent>().Publish();
                    if (resultPin != null)
                    {
                        _dialogService.ShowDialog(Constants.ErrorDialog, new DialogParameters { { "message", resultPin } });
                        return;
                    }
                    // Saved with Id 1, which is the record the store's update and delete methods
                    // look for.
                    resultPin = App.Db.AddDeviceKey(new DeviceKey { Id = 1, DeviceId = _deviceInfo.GetDeviceId(), Email = EmpId, UniqueKey = PinView.ToString() });
                    // On failure _step stays 1, so another submit repeats the registration.
                    if (resultPin != null)
                    {
                        _dialogService.ShowDialog(Constants.ErrorDialog, new DialogParameters { { "message", resultPin } });
                        return;
                    }
                    IsForgotVisible = true;

                    await App.Notifications.SubscribeAsync();
                }
                else if (_step == 3)
                {
                    _dialogService.ShowDialog(Constants.BusyPage);

                    // The reset requires a successful email/password login before the local record
                    // is removed.
                    var result = await App.Notifications.LoginAsync(EmpId, Password);

                    App.Notifications.Events.GetEvent<CloseDlgEvent>().Publish();
                    if (result != null)
                    {
                        _dialogService.ShowDialog(Constants.ErrorDialog, new DialogParameters { { "message", result } });
                        return;
                    }
                    _dialogService.ShowDialog(Constants.BusyPage);

                    // The busy dialog opened just before is closed by the next line, whatever this
                    // call returns.
                    var resultDelete = App.Db.DeleteDeviceKey(new DeviceKey { Id = 1, DeviceId = _deviceInfo.GetDeviceId(), Email = EmpId, UniqueKey = PinView.ToString() });

                    App.Notifications.Events.GetEvent<CloseDlgEvent>().Publish();

                    if (resultDelete != null)
                    {
                        // "Invalid record" is shown as "Registered with Email". Any other message
                        // is shown unchanged.
                        if (resultDelete == "Invalid record")
                        {
                            resultDelete = "Registered with Email";
                            _dialogService.ShowDialog(Constants.ErrorDialog, new DialogParameters { { "message", resultDelete } });
                            return;
                        }
                        _dialogService.ShowDialog(Constants.ErrorDialog, new DialogParameters { { "message", resultDelete } });
                        return;
                    }

                    IsEmpIdVisible = IsPasswordVisible = false;
                    IsPinVisible = true;
                    IsBtnCancelVisible = false;
                    LoginSubTitle = "Reset Pin";
                    ButtonText = "Submit";
                    IsForgotVisible = false;
                    // Going back to step 1 makes the next submit register a new PIN for EmpId.
                    _step = 1;
                  
                    App.Notifications.Events.GetEvent<EntryFocusEvent>().Publish("EntPin1");
                }
                else
                {
                    _dialogService.ShowDialog(Constants.BusyPage);

                    // Sends the stored email and not EmpId, because the credential fields are
                    // hidden at this step.
                    var validateResult = await App.Notifications.ValidateEmployeeAsync(App.Db.DeviceKey.Email, PinView.ToString(), _deviceInfo.GetDeviceId());

                    App.Notifications.Events.GetEvent<CloseDlgEvent>().Publish();
                    if (validateResult != null)
                    {
                        // "Failure" means the PIN was rejected. The PIN is cleared and refocused
                        // so it can be typed again at once.
                        if (validateResult == "Failure")
                        {
                            PinView.Clear();
                            validateResult = "Invalid Pin number";
                            App.Notifications.Events.GetEvent<EntryFocusEvent>().Publish("EntPin1");
                        }
                        _dialogService.ShowDialog(Constants.ErrorDialog, new DialogParameters { { "message", validateResult } });
                        return;
                    }
                    else
                    {
                        await App.Notifications.SubscribeAsync();
                    }
                }
            }
            catch (Exception)
            {
                App.Notifications.Events.GetEvent<CloseDlgEvent>().Publish();
                _dialogService.ShowDialog(Constants.ErrorDialog, new DialogParameters { { "message", "Try again" } });
                PinView.Clear();
                App.Notifications.Events.GetEvent<EntryFocusEvent>().Publish("EntPin1");

            }
            finally
            {
                IsBtnSubmitEnabled = true;
            }
        }
        public bool Validate()
        {
            // Matched before the step check. The result is used only on the step 0 path.
            Match match = _emailRegex.Match(EmpId);

            // Checks stop at the first failure: empty email, then email format, then empty
            // password.
            if (_step == 0)
            {
                if (string.IsNullOrEmpty(EmpId))
                {
                    _dialogService.ShowDialog(Constants.ErrorDialog, new DialogParameters { { "message", "Enter email id" } });
                    return false;
                }
                if (!match.Success)
                {
                    _dialogService.ShowDialog(Constants.ErrorDialog, new DialogParameters { { "message", "Enter valid email id" } });
                    return false;
                }
                if (string.IsNullOrEmpty(Password))
                {
                    _dialogService.ShowDialog(Constants.ErrorDialog, new DialogParameters { { "message", "Enter password" } });
                    return false;
                }
            }

            else if ((_step > 0 && _step<3) || IsPinVisible)
            {
                if (string.IsNullOrEmpty(PinView.ToString()))
                {
                    App.Notifications.Events.GetEvent<EntryFocusEvent>().Publish("EntPin1");
                    _dialogService.ShowDialog(Constants.ErrorDialog, new DialogParameters { { "message", "Enter pin" } });
                    return false;
                }
                // Only the length is tested here. For example, "123" clears the PIN and shows the
                // error, while "1234" passes.
                if (PinView.ToString().Length != 4)
                {
                    PinView.Clear();
                    _dialogService.ShowDialog(Constants.ErrorDialog, new DialogParameters { { "message", "PIN must be 4 digits" } });
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Shows the credential form at step 0 with Cancel visible. Because a record is stored,
        /// submit turns this into step 3.
        /// </summary>
        void ExecuteForgotPinCommand()
        {
            IsEmpIdVisible = IsPasswordVisible = true;
            IsPinVisible = IsForgotVisible = false;
            LoginImage = "login_Graphic";
            ButtonText = "Submit";
            EmpId = Password = "";
            LoginSubTitle = "Reset Pin";
            IsBtnCancelVisible = true;
            _step = 0;
        }

        /// <summary>
        /// Goes back to the PIN form at step 4, which LoginAsync's last branch validates like step
        /// 2.
        /// </summary>
        void ExecuteBtnCancelCommand()
        {
            PinView.Clear();
            LoginImage = "otp";
            IsEmpIdVisible = IsPasswordVisible = false;
            IsPinVisible = true;
            IsBtnCancelVisible = false;
            IsForgotVisible = true;
            ButtonText = "Login";
            LoginSubTitle = "Welcome to HRMS";
            _step = 4;
        }
        async void ExecuteLblTermsCommandAsync()
        {
            await NavigationService.NavigateAsync("TermsConditionsPage");
        }
    }
}
