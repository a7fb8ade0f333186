// Stand-in for Prism's ViewModelLocator: AutowireViewModel gives a view the view model registered
// for it, made through the container; a page's view model gets the page's own navigation service.
using Prism.DryIoc;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutowireViewModelProperty =
            BindableProperty.CreateAttached("AutowireViewModel", typeof(bool), typeof(ViewModelLocator), false, propertyChanged: OnAutowireViewModelChanged);

        public static bool GetAutowireViewModel(BindableObject bindable) => (bool)bindable.GetValue(AutowireViewModelProperty);

        public static void SetAutowireViewModel(BindableObject bindable, bool value) => bindable.SetValue(AutowireViewModelProperty, value);

        static void OnAutowireViewModelChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if ((bool)newValue)
            {
                var arguments = bindable is Page page ? new object[] { new PageNavigationService { Page = page } } : new object[0];
                bindable.BindingContext = PrismApplication.Container.CreateViewModel(bindable.GetType(), arguments);
            }
        }
    }
}
