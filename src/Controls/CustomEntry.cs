/*
 * Adds a border width and a corner radius to a Xamarin.Forms Entry as bindable properties, so XAML
 * styles and bindings can set them; the class itself only stores the two values through GetValue
 * and SetValue.
 */
using Xamarin.Forms;

namespace EldaTra.Controls
{
    /// <summary>
    /// An Entry with a border; the platform's renderer draws BorderWidth and CornerRadius.
    /// </summary>
    public class CustomEntry : Entry
    {
        public static readonly BindableProperty BorderWidthProperty =
            BindableProperty.Create(nameof(BorderWidth), typeof(int), typeof(CustomEntry), 0);

        /// <summary>
        /// The default is written 0d because Xamarin.Forms rejects a default whose type differs
        /// from the property's, and a plain 0 would be an int.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(CustomEntry), 0d);

        public int BorderWidth { get => (int)GetValue(BorderWidthProperty); set => SetValue(BorderWidthProperty, value); }

        public double CornerRadius { get => (double)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }
}
