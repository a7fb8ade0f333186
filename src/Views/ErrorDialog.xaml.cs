/*
 * A Grid whose layout comes from its XAML and is loaded by InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EldaTra.Views
{
    public partial class ErrorDialog : Grid
    {
        public ErrorDialog()
        {
            InitializeComponent();
        }

    }
}
