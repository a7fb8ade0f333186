// Stand-in for Prism's DryIoc container: registrations go to Microsoft.Extensions.DependencyInjection,
// and views are found by their class name.
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Forms;

namespace Prism.Ioc
{
    public class ContainerRegistry : IContainerRegistry
    {
        readonly ServiceCollection _services = new ServiceCollection();
        readonly Dictionary<string, Type> _views = new Dictionary<string, Type>();
        readonly Dictionary<Type, Type> _viewModels = new Dictionary<Type, Type>();
        IServiceProvider _provider;

        public void Register<TFrom, TTo>() where TFrom : class where TTo : class, TFrom => _services.AddTransient<TFrom, TTo>();

        public void RegisterSingleton<TFrom, TTo>() where TFrom : class where TTo : class, TFrom => _services.AddSingleton<TFrom, TTo>();

        /// <summary>
        /// No view model is recorded here, so an autowired page gets a null binding context; Prism
        /// would find one by naming convention.
        /// </summary>
        public void RegisterForNavigation<TView>() where TView : Page => _views[typeof(TView).Name] = typeof(TView);

        public void RegisterForNavigation<TView, TViewModel>() where TView : Page => RegisterView(typeof(TView), typeof(TViewModel));

        public void RegisterDialog<TView, TViewModel>() where TView : View => RegisterView(typeof(TView), typeof(TViewModel));

        void RegisterView(Type view, Type viewModel)
        {
            _views[view.Name] = view;
            _viewModels[view] = viewModel;
        }

        internal void Build() => _provider = _services.BuildServiceProvider();

        internal object CreateView(string name) => ActivatorUtilities.CreateInstance(_provider, _views[name]);

        /// <summary>
        /// Returns null for a view registered without a view model.
        /// </summary>
        internal object CreateViewModel(Type view, params object[] arguments) =>
            _viewModels.TryGetValue(view, out var viewModel) ? ActivatorUtilities.CreateInstance(_provider, viewModel, arguments) : null;
    }
}
