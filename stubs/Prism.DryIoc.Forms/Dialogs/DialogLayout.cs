// Stand-in for Prism's DialogLayout: where and how a dialog view is laid over the page.
using Xamarin.Forms;

namespace Prism.Services.Dialogs
{
    public static class DialogLayout
    {
        public static readonly BindableProperty CloseOnBackgroundTappedProperty =
            BindableProperty.CreateAttached("CloseOnBackgroundTapped", typeof(bool), typeof(DialogLayout), false);

        public static readonly BindableProperty LayoutBoundsProperty =
            BindableProperty.CreateAttached("LayoutBounds", typeof(Rectangle), typeof(DialogLayout), new Rectangle(0.5, 0.5, -1, -1));

        /// <summary>
        /// Prism types this as a nullable double defaulting to null; here it is a plain double
        /// defaulting to -1.
        /// </summary>
        public static readonly BindableProperty RelativeWidthRequestProperty =
            BindableProperty.CreateAttached("RelativeWidthRequest", typeof(double), typeof(DialogLayout), -1d);

        /// <summary>
        /// Prism types this as a nullable bool defaulting to null; here it is a plain bool
        /// defaulting to true.
        /// </summary>
        public static readonly BindableProperty UseMaskProperty =
            BindableProperty.CreateAttached("UseMask", typeof(bool), typeof(DialogLayout), true);

        public static bool GetCloseOnBackgroundTapped(BindableObject view) => (bool)view.GetValue(CloseOnBackgroundTappedProperty);

        public static void SetCloseOnBackgroundTapped(BindableObject view, bool value) => view.SetValue(CloseOnBackgroundTappedProperty, value);

        public static Rectangle GetLayoutBounds(BindableObject view) => (Rectangle)view.GetValue(LayoutBoundsProperty);

        public static void SetLayoutBounds(BindableObject view, Rectangle value) => view.SetValue(LayoutBoundsProperty, value);

        public static double GetRelativeWidthRequest(BindableObject view) => (double)view.GetValue(RelativeWidthRequestProperty);

        public static void SetRelativeWidthRequest(BindableObject view, double value) => view.SetValue(RelativeWidthRequestProperty, value);

        public static bool GetUseMask(BindableObject view) => (bool)view.GetValue(UseMaskProperty);

        public static void SetUseMask(BindableObject view, bool value) => view.SetValue(UseMaskProperty, value);
    }
}
