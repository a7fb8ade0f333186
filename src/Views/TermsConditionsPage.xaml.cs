/*
 * Code-behind that only loads the page's XAML layout.
 */
using Xamarin.Forms;

namespace EldaTra.Views
{
    public partial class TermsConditionsPage : ContentPage
    {
        public TermsConditionsPage()
        {
            InitializeComponent();
        }
    }
}
