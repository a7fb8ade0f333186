/*
 * Grid subclass whose child layout is built from its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EldaTra.Views
{
    public partial class InfoDialog : Grid
    {
        public InfoDialog ()
        {
            // Child elements named in the XAML exist only after this call.
            InitializeComponent ();
        }
    }
}
