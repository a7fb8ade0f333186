using Xamarin.Forms;

namespace EldaTra.Views
{
    /// <summary>
    /// Registered for navigation; nothing navigates to it.
    /// </summary>
    public partial class HomePage : ContentPage
    {
        public HomePage()
        {
            InitializeComponent();
        }
    }
}
