/*
 * A Frame whose content is declared in XAML, which the XamlCompilation attribute compiles at build
 * time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace EldaTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BusyPopUpPage : Frame
    {
        public BusyPopUpPage()
        {
            InitializeComponent();
        }
    }
}
