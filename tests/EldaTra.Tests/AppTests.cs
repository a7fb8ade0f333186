using System;
using System.IO;
using System.Net.Http;
using EldaTra.Models;
using EldaTra.Services;
using Xunit;

namespace EldaTra.Tests
{
    /// <summary>
    /// One test a job of the app, each from a device with no stored record unless it says so.
    /// </summary>
    [Collection("app")]
    public class AppTests
    {
        public AppTests()
        {
            DbService.Instance.DeleteDeviceKey(null);
        }

        [Fact]
        public void StartAsksForCredentialsWithoutDeviceRecordAndForPinWithOne()
        {
            var user = new User();
            Assert.Contains("Email ID:", user.Screen);
            Assert.DoesNotContain("Entry:", user.Screen);

            // With this machine's record for the test email stored, a new User starts on the PIN
            // screen instead of the email form.
            DbService.Instance.AddDeviceKey(new DeviceKey { Id = 1, DeviceId = Environment.MachineName, Email = User.Email, UniqueKey = "1234" });
            user = new User();
            Assert.Contains("Welcome to HRMS", user.Screen);
            Assert.Contains("Entry:", user.Screen);
            Assert.DoesNotContain("Email ID:", user.Screen);
        }

        [Fact]
        public void SignInChecksEmailAndPasswordThenAsksForPin()
        {
            var user = new User();
            user.Tap("(Submit)");
            Assert.Contains("Enter email id", user.Screen);
            user.Type("Email ID", "asha.rao");
            user.Tap("(Submit)");
            Assert.Contains("Enter valid email id", user.Screen);
            // Typing appends, so the entry now holds the full test email, and the next check to
            // fail is the empty password.
            user.Type("Email ID", "@eldatra.com");
            user.Tap("(Submit)");
            Assert.Contains("Enter password", user.Screen);

            user.Type("Password", "wrong");
            user.Tap("(Submit)");
            // Only the server can reject the password, so the answer is waited for; the page stays
            // on the email form.
            user.WaitFor("Invalid email or password");
            Assert.Contains("Email ID:", user.Screen);

            // An empty type clears the entry, so the right password is not appended to "wrong".
            user.Type("Password");
            user.Type("Password", User.Password);
            user.Tap("(Submit)");
            user.WaitFor("Welcome to HRMS");
            Assert.Contains("Entry:", user.Screen);
        }

        [Fact]
        public void RegisteringPinStoresDeviceRecordAndOpensNotifications()
        {
            var user = new User();
            user.Register("1234");

            var record = DbService.Instance.GetDeviceInfo();
            Assert.Equal((User.Email, "1234", Environment.MachineName), (record.Email, record.UniqueKey, record.DeviceId));
            Assert.True(NotificationsService.Instance.IsConnected);
        }

        [Fact]
        public void PasscodesAreListedNewestFirstAndNotified()
        {
            var user = new User();
            user.Register("1234");
            // Notifications are checked as "[notification] <passcode>" lines on the console, so
            // output is captured here and put back in finally, even when an assert fails.
            var console = Console.Out;
            var notifications = new StringWriter();
            Console.SetOut(notifications);
            try
            {
                // Each passcode is waited for before the next is sent, so the second is surely the
                // newer one when the order is checked.
                var first = SendPasscode();
                user.WaitFor(first);
                var second = SendPasscode();
                user.WaitFor(second);

                Assert.True(user.Screen.IndexOf(second) < user.Screen.IndexOf(first));
                Assert.Matches(@"OTP \d\d-\d\d-\d\d \d\d:\d\d:\d\d [AP]M", user.Screen);
                Assert.Contains($"[notification] {first}", notifications.ToString());
                Assert.Contains($"[notification] {second}", notifications.ToString());
            }
            finally
            {
                Console.SetOut(console);
            }

            user.Back();
            Assert.Contains("=== NotificationsPage", user.Screen);
        }

        [Fact]
        public void SignOutReturnsToPinThatChecksThePin()
        {
            var user = new User();
            user.Register("1234");
            user.SignOut();
            Assert.Contains("=== LoginPage", user.Screen);
            Assert.False(NotificationsService.Instance.IsConnected);

            // A wrong PIN needs WaitFor before its message shows; after it, no box shows a masked
            // digit and Submit is enabled again for a retry.
            user.EnterPin("9999");
            user.WaitFor("Invalid Pin number");
            Assert.DoesNotContain("Entry: *", user.Screen);
            Assert.True(user.SubmitEnabled);
            user.EnterPin("123");
            Assert.Contains("PIN must be 4 digits", user.Screen);
            user.EnterPin("1234");
            user.WaitFor("=== NotificationsPage");
        }

        [Fact]
        public void ForgotPinRegistersANewPinAndCancelKeepsTheOld()
        {
            var user = new User();
            user.Register("1234");
            user.SignOut();
            user.Tap("Forgot Pin?");
            Assert.Contains("Reset Pin", user.Screen);
            user.Tap("(Cancel)");
            Assert.Contains("Welcome to HRMS", user.Screen);
            user.EnterPin("1234");
            user.WaitFor("=== NotificationsPage");

            user.SignOut();
            user.Tap("Forgot Pin?");
            user.SignIn("wrong");
            user.WaitFor("Invalid email or password");
            Assert.True(user.SubmitEnabled);
            user.Type("Password");
            user.Type("Password", User.Password);
            user.Tap("(Submit)");
            user.WaitFor("Entry:");
            // The old record is gone as soon as the reset sign-in succeeds, before any new PIN is
            // typed; entering 5678 then creates a new record.
            Assert.Null(DbService.Instance.GetDeviceInfo());
            user.EnterPin("5678");
            user.WaitFor("=== NotificationsPage");
            Assert.Equal("5678", DbService.Instance.GetDeviceInfo().UniqueKey);
        }

        [Fact]
        public void EyeShowsAndHidesThePassword()
        {
            var user = new User();
            user.Type("Password", "secret");
            Assert.Contains("Password: ******", user.Screen);
            // Each tap names the icon shown for the current state, because the icon changes with
            // every toggle.
            user.Tap("icon U+F06E");
            Assert.Contains("Password: secret", user.Screen);
            user.Tap("icon U+F070");
            Assert.Contains("Password: ******", user.Screen);
        }

        [Fact]
        public void TermsOpenFromBothPagesAndBackReturns()
        {
            var user = new User();
            user.Tap("Terms and Conditions");
            Assert.Contains("=== TermsConditionsPage", user.Screen);
            user.Tap("(Back)");
            Assert.Contains("=== LoginPage", user.Screen);

            user.Register("1234");
            user.Tap("Terms and Conditions");
            Assert.Contains("=== TermsConditionsPage", user.Screen);
            user.Tap("(Back)");
            Assert.Contains("=== NotificationsPage", user.Screen);
        }

        [Fact]
        public void BusyDialogClosesOnAnswerAndErrorDialogOnTapOutside()
        {
            var user = new User();
            user.SignIn("wrong");
            user.WaitFor("Invalid email or password");
            // Once the answer shows, no Loading.gif remains, so the busy dialog has closed.
            Assert.DoesNotContain("Loading.gif", user.Screen);

            // This tap lands outside the error dialog's own view; the dialog and its message must
            // both disappear.
            user.Tap("--- dialog ---");
            Assert.DoesNotContain("--- dialog ---", user.Screen);
            Assert.DoesNotContain("Invalid email or password", user.Screen);
        }

        [Fact]
        public void PinBoxesMoveFocusForwardOnDigitAndBackOnClear()
        {
            var user = new User();
            user.SignIn();
            user.WaitFor("Entry:");
            // Item 1 is the first PIN box: the two digits typed there fill boxes 1 and 2, and the
            // underscore that marks focus moves on to box 3.
            user.Run("type 1 12");
            Assert.Contains("[3] Entry: _", user.Screen);
            // Clearing box 2 sends focus back to box 1, which keeps its masked digit, while box 2
            // shows empty.
            user.Run("type 2");
            Assert.Contains("[1] Entry: *_", user.Screen);
            Assert.Contains("[2] Entry: " + Environment.NewLine, user.Screen);
        }

        static string SendPasscode()
        {
            using (var client = new HttpClient())
            {
                // The reply body is the passcode the server sent, which the test then looks for on
                // screen and in the notifications.
                return client.PostAsync($"{HrmsServer.Program.DefaultUrl}/otp/{User.Email}", null).Result.Content.ReadAsStringAsync().Result;
            }
        }
    }
}
