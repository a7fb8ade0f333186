using System;
using System.Linq;
using System.Text.RegularExpressions;
using DeviceHost;
using EldaTra.Services;
using EldaTra.ViewModels;
using Xunit;

namespace EldaTra.Tests
{
    /// <summary>
    /// Starts the app on the phone stand-in and uses it as a person would: by the texts and numbers
    /// on its screen.
    /// </summary>
    public class User
    {
        public const string Email = "asha.rao@eldatra.com", Password = "Asha#2026";

        /// <summary>
        /// Signs out whatever an earlier test left signed in, then starts the app afresh.
        /// </summary>
        public User()
        {
            NotificationsService.Instance.CloseConnectionAsync().Wait();
            // The close is told a moment later on the main thread of the phone it was opened on.
            if (_previous != null)
            {
                Settle(_previous);
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Phone = _previous = new Phone();
            Settle(Phone);
        }

        static Phone _previous;

        public Phone Phone { get; }

        public string Screen => Phone.Screen;

        public bool SubmitEnabled => ((LoginPageViewModel)Phone.CurrentPage.BindingContext).IsBtnSubmitEnabled;

        /// <summary>
        /// Taps the first numbered item whose text holds text.
        /// </summary>
        public void Tap(string text) => Run($"tap {Number(text)}");

        /// <summary>
        /// Types into the first entry whose text holds entry; no text clears it.
        /// </summary>
        public void Type(string entry, string text = null) => Run($"type {Number(entry)} {text}");

        public void Back() => Run("back");

        /// <summary>
        /// Runs the app until its screen holds text, for at most ten seconds.
        /// </summary>
        public void WaitFor(string text)
        {
            var end = DateTime.UtcNow.AddSeconds(10);
            while (!Screen.Contains(text) && DateTime.UtcNow < end)
            {
                Phone.MainThread.RunNext(TimeSpan.FromMilliseconds(50));
            }
            Assert.Contains(text, Screen);
        }

        public void SignIn(string password = Password)
        {
            Type("Email ID", Email);
            Type("Password", password);
            Tap("(Submit)");
        }

        /// <summary>
        /// Signs in with email and password and registers pin, which opens the notifications page.
        /// </summary>
        public void Register(string pin)
        {
            SignIn();
            WaitFor("Welcome to HRMS");
            EnterPin(pin);
            WaitFor("=== NotificationsPage");
        }

        /// <summary>
        /// Types pin from the first box on, then taps the first button, "Submit" or "Login".
        /// </summary>
        public void EnterPin(string pin)
        {
            Type("Entry:", pin);
            Tap("(");
        }

        public void SignOut()
        {
            Tap("icon U+F011");
            WaitFor("Signout successfully");
        }

        public void Run(string command)
        {
            Phone.Execute(command.TrimEnd());
            Settle(Phone);
        }

        static void Settle(Phone phone)
        {
            while (phone.MainThread.RunNext(TimeSpan.FromMilliseconds(300)))
            {
            }
        }

        int Number(string text) => int.Parse(Regex.Matches(Screen, @"\[(\d+)\] ([^\[\r\n]*)").First(m => m.Groups[2].Value.Contains(text)).Groups[1].Value);
    }
}
