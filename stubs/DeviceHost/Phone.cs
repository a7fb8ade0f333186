// Part of the phone stand-in: starts the app as the platform does, shows its screen as text and
// takes taps, typing and the back button.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EldaTra;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DeviceHost
{
    public class Phone
    {
        readonly List<object> _items = new List<object>();
        Entry _focused;

        /// <summary>
        /// Call on the thread that is to be the app's main thread.
        /// </summary>
        public Phone()
        {
            SynchronizationContext.SetSynchronizationContext(MainThread);
            Device.PlatformServices = new PlatformServices(MainThread);
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
            App = new App(new PlatformInitializer());
        }

        public MainThread MainThread { get; } = new MainThread();

        public App App { get; }

        public Page CurrentPage => App.MainPage is NavigationPage navigationPage ? navigationPage.CurrentPage : App.MainPage;

        /// <summary>
        /// The current page and the dialogs over it; each tappable or typable item is numbered.
        /// </summary>
        public string Screen
        {
            get
            {
                _items.Clear();
                var lines = new List<string> { $"=== {CurrentPage?.GetType().Name} ===" };
                Show(CurrentPage, lines);
                return string.Join(Environment.NewLine, lines);
            }
        }

        /// <summary>
        /// Runs one command: tap N, type N [TEXT], back. Numbers are those of the last Screen.
        /// </summary>
        public void Execute(string command)
        {
            var words = command.Trim().Split(new[] { ' ' }, 3);
            var item = words.Length > 1 && int.TryParse(words[1], out var number) && number > 0 && number <= _items.Count ? _items[number - 1] : null;
            if (words[0] == "tap" && item != null)
            {
                Tap(item);
            }
            else if (words[0] == "type" && item is Entry entry)
            {
                Type(entry, words.Length > 2 ? words[2] : null);
            }
            else if (words[0] == "back")
            {
                App.MainPage.SendBackButtonPressed();
            }
            else
            {
                Console.WriteLine("Commands: tap N, type N TEXT, type N, back, quit (N: a number on the screen)");
            }
        }

        static void Tap(object item)
        {
            if (item is Button button)
            {
                ((IButtonController)button).SendClicked();
                return;
            }
            foreach (var recognizer in ((IGestureRecognizers)item).GestureRecognizers.OfType<TapGestureRecognizer>())
            {
                recognizer.SendTapped(item as View);
            }
        }

        /// <summary>
        /// Types into the focused entry one character at a time, so that focus moved by the app
        /// takes the characters that follow; no text deletes the entry's characters one by one.
        /// </summary>
        void Type(Entry entry, string text)
        {
            entry.Focus();
            if (text == null)
            {
                while (!string.IsNullOrEmpty(entry.Text))
                {
                    entry.Text = entry.Text.Substring(0, entry.Text.Length - 1);
                }
            }
            foreach (var character in text ?? "")
            {
                var target = _focused ?? entry;
                if ((target.Text ?? "").Length < target.MaxLength)
                {
                    target.Text += character;
                }
            }
        }

        /// <summary>
        /// Grants the app's Focus() and Unfocus() calls, one focused entry at a time.
        /// </summary>
        void OnFocusChangeRequested(object sender, VisualElement.FocusRequestArgs e)
        {
            var entry = (Entry)sender;
            if (e.Focus && _focused != entry)
            {
                _focused?.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
                _focused = entry;
            }
            else if (!e.Focus && _focused == entry)
            {
                _focused = null;
            }
            entry.SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, e.Focus);
            e.Result = true;
        }

        void Show(Element element, List<string> lines)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            switch (element)
            {
                case Entry entry:
                    entry.FocusChangeRequested -= OnFocusChangeRequested;
                    entry.FocusChangeRequested += OnFocusChangeRequested;
                    var text = entry.IsPassword ? new string('*', (entry.Text ?? "").Length) : entry.Text;
                    lines.Add(Item(entry, $"{entry.Placeholder ?? "Entry"}: {text}" + (entry.IsFocused ? "_" : "")));
                    break;
                case Button button:
                    lines.Add(Item(button, $"({button.Text})"));
                    break;
                case Label label when label.FormattedText != null:
                    lines.Add(string.Concat(label.FormattedText.Spans.Select(span => Tappable(span, span.Text))));
                    break;
                case Label label:
                    lines.Add(Tappable(label, label.Text));
                    break;
                case Image image when image.Source is FontImageSource font:
                    lines.Add(Tappable(image, $"icon U+{(int)font.Glyph[0]:X4}"));
                    break;
                case Image image:
                    lines.Add(Tappable(image, $"image {(image.Source as FileImageSource)?.File}"));
                    break;
                case BoxView background:
                    lines.Add(Tappable(background, "--- dialog ---"));
                    break;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                Show(child, lines);
            }
        }

        string Tappable(IGestureRecognizers item, string text) => item.GestureRecognizers.Count > 0 ? Item(item, text) : text;

        string Item(object item, string text)
        {
            _items.Add(item);
            return $"[{_items.Count}] {text}";
        }
    }
}
