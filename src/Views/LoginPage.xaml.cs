/*
 * Moves focus across four PIN entry boxes on a login page that hides its navigation bar. Typing
 * into a box moves focus forward, emptying a box moves it back, and filling the last box drops
 * focus. An EntryFocusEvent published through App.Notifications names a box, which then gets focus
 * after a short delay.
 */
using Prism.Events;
using EldaTra.Events;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EldaTra.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage {
        public LoginPage( IEventAggregator eventAggregator) {
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);           
            // Lets other code move focus by publishing a box name, which SetFocusOnControl
            // resolves to an Entry.
            App.Notifications.Events.GetEvent<EntryFocusEvent>().Subscribe(SetFocusOnControl);
            entPin1.TextChanged += Pin1_TextChanged;
            entPin2.TextChanged += Pin2_TextChanged;
            entPin3.TextChanged += Pin3_TextChanged;
            entPin4.TextChanged += Pin4_TextChanged;
        }

        /// <summary>
        /// Moves forward on any text and back to entPin1 when cleared, so deleting steps through
        /// the boxes in reverse.
        /// </summary>
        private void Pin2_TextChanged(object sender, TextChangedEventArgs e) {
            if (entPin2.Text.Length > 0) {
                entPin3.Focus();
            }
            else {
                entPin1.Focus();
            }
        }
        /// <summary>
        /// The first box has no earlier box, so clearing it leaves focus where it is.
        /// </summary>
        private void Pin1_TextChanged(object sender, TextChangedEventArgs e) {
            if (entPin1.Text.Length > 0) {
                entPin2.Focus();
            }
        }
        private void Pin3_TextChanged(object sender, TextChangedEventArgs e) {
            if (entPin3.Text.Length > 0) {
                entPin4.Focus();
            }
            else {
                entPin2.Focus();
            }
        }

        /// <summary>
        /// In the last box, entered text ends input by unfocusing, and clearing it steps back to
        /// entPin3.
        /// </summary>
        private void Pin4_TextChanged(object sender, TextChangedEventArgs e) {
            if (entPin4.Text.Length > 0) {
                
                entPin4.Unfocus();
            }
            else {
                entPin3.Focus();
            }
        }

        private async void SetFocusOnControl( string fieldName) {
            Entry entry;
            // Names match case-sensitively, so "entPin2" or any unknown name, including null,
            // falls back to entPin1.
            switch (fieldName) {
                case "EntPin1":
                    entry = this.FindByName<Entry>("entPin1");
                    break;
                case "EntPin2":
                    entry = this.FindByName<Entry>("entPin2");
                    break;
                case "EntPin3":
                    entry = this.FindByName<Entry>("entPin3");
                    break;
                case "EntPin4":
                    entry = this.FindByName<Entry>("entPin4");
                    break;
                default:
                    entry = this.FindByName<Entry>("entPin1");
                    break;
            }

            // Focus is applied after 100 ms, and the caller gets control back at this first await.
            await this.WaitAndExecute(100, () => {
                entry.Focus();
            });
        }
        private async Task WaitAndExecute(int milliseconds, Action actionToExecute) {
            await Task.Delay(milliseconds);
            actionToExecute.Invoke();
        }
    }
}
