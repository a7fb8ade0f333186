// Stand-in for Prism's dialog service: lays the registered dialog view, over a background that can
// close it, on top of the current page; several dialogs may be open at once.
using Prism.DryIoc;
using Xamarin.Forms;

namespace Prism.Services.Dialogs
{
    public class DialogService : IDialogService
    {
        public void ShowDialog(string name, IDialogParameters parameters = null)
        {
            var page = Application.Current.MainPage;
            var contentPage = (ContentPage)((page as NavigationPage)?.CurrentPage ?? page);
            var view = (View)PrismApplication.Container.CreateView(name);

            // The page's own content stays the first child of the layer while dialogs are open. It
            // keeps the page's binding context, which it would otherwise lose while it moves.
            if (!(contentPage.Content is DialogLayer layer))
            {
                var content = contentPage.Content;
                content.BindingContext = contentPage.BindingContext;
                layer = new DialogLayer();
                contentPage.Content = layer;
                layer.Children.Add(content, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            }

            var background = new BoxView { Color = DialogLayout.GetUseMask(view) ? Color.FromRgba(0, 0, 0, 0.4) : Color.Transparent };
            var bounds = DialogLayout.GetLayoutBounds(view);
            var flags = AbsoluteLayoutFlags.PositionProportional;
            if (DialogLayout.GetRelativeWidthRequest(view) > 0)
            {
                bounds.Width = DialogLayout.GetRelativeWidthRequest(view);
                flags |= AbsoluteLayoutFlags.WidthProportional;
            }
            layer.Children.Add(background, new Rectangle(0, 0, 1, 1), AbsoluteLayoutFlags.All);
            layer.Children.Add(view, bounds, flags);

            void Close(IDialogParameters result)
            {
                layer.Children.Remove(background);
                layer.Children.Remove(view);
                if (layer.Children.Count == 1 && contentPage.Content == layer)
                {
                    var content = layer.Children[0];
                    layer.Children.Clear();
                    contentPage.Content = content;
                }
            }

            if (DialogLayout.GetCloseOnBackgroundTapped(view))
            {
                background.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Close(null)) });
            }
            if (view.BindingContext is IDialogAware dialogAware)
            {
                dialogAware.RequestClose += Close;
                dialogAware.OnDialogOpened(parameters ?? new DialogParameters());
            }
        }

        /// <summary>
        /// Marks the layout that holds a page's content and its open dialogs.
        /// </summary>
        class DialogLayer : AbsoluteLayout
        {
        }
    }
}
