// Stand-in for Prism for Xamarin.Forms.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Ioc;
using Prism.Navigation;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Mvvm")]

namespace Prism
{
    public interface IPlatformInitializer { void RegisterTypes(IContainerRegistry containerRegistry); }
}

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged(string propertyName) =>
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutowireViewModelProperty = BindableProperty.CreateAttached("AutowireViewModel",
            typeof(bool), typeof(ViewModelLocator), false, propertyChanged: (view, _, on) =>
            {
                // Looks up only pages registered by type name and throws for others, while Prism
                // also finds view models by naming convention.
                if ((bool)on) Bind((Page)view, ContainerRegistry.Pages[view.GetType().Name].ViewModel);
            });

        public static bool GetAutowireViewModel(BindableObject view) => (bool)view.GetValue(AutowireViewModelProperty);

        /// <summary>
        /// Uses the first constructor and can pass only a navigation service for this page, while
        /// Prism resolves constructor arguments from its container.
        /// </summary>
        internal static void Bind(Page page, Type viewModel) => page.BindingContext = viewModel == null ? null
            : viewModel.GetConstructors()[0].GetParameters().Length == 0 ? Activator.CreateInstance(viewModel)
            : Activator.CreateInstance(viewModel, new PageNavigationService(page));
    }
}

namespace Prism.Commands
{
    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action execute) : base(_ => execute()) { }
    }

    public class DelegateCommand<T> : ICommand
    {
        readonly Action<T> _execute;
        public DelegateCommand(Action<T> execute) => _execute = execute;
        /// <summary>
        /// Handlers are dropped and CanExecute is always true, while Prism's DelegateCommand keeps
        /// handlers and can take a canExecute delegate.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object parameter) => true;
        public void Execute(object parameter) => _execute((T)parameter);
    }
}

namespace Prism.Events
{
    public interface IEventAggregator { TEvent GetEvent<TEvent>() where TEvent : new(); }

    public class EventAggregator : IEventAggregator
    {
        readonly ConcurrentDictionary<Type, object> _events = new ConcurrentDictionary<Type, object>();
        public TEvent GetEvent<TEvent>() where TEvent : new() => (TEvent)_events.GetOrAdd(typeof(TEvent), _ => new TEvent());
    }

    public class PubSubEvent
    {
        readonly List<Action> _subscribers = new List<Action>();
        /// <summary>
        /// Keeps strong references with no unsubscribe, while Prism's Subscribe returns a token and
        /// by default holds subscribers weakly.
        /// </summary>
        public void Subscribe(Action action) => _subscribers.Add(action);
        public void Publish() { foreach (var action in _subscribers.ToArray()) action(); }
    }
}

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        void RegisterForNavigation<TView>();
        void RegisterForNavigation<TView, TViewModel>();
    }

    public class ContainerRegistry : IContainerRegistry
    {
        internal static readonly Dictionary<string, (Type View, Type ViewModel)> Pages = new Dictionary<string, (Type, Type)>();
        public void RegisterForNavigation<TView>() => Pages[typeof(TView).Name] = (typeof(TView), null);
        public void RegisterForNavigation<TView, TViewModel>() => Pages[typeof(TView).Name] = (typeof(TView), typeof(TViewModel));
    }
}

namespace Prism.Navigation
{
    public interface INavigationService { Task NavigateAsync(string name); }
    public interface IMasterDetailPageOptions { bool IsPresentedAfterNavigation { get; } }
    public interface IDestructible { void Destroy(); }

    // Navigates from its page, or else from Application.MainPage.
    public class PageNavigationService : INavigationService
    {
        readonly Page _page;
        public PageNavigationService(Page page) => _page = page;

        public async Task NavigateAsync(string name)
        {
            Page first = null, parent = null;
            foreach (var segment in name.Split('/'))
            {
                var (view, viewModel) = ContainerRegistry.Pages[segment];
                var page = (Page)Activator.CreateInstance(view);
                if (page.BindingContext == null) Mvvm.ViewModelLocator.Bind(page, viewModel);
                if (parent == null) first = page;
                else await Place(parent, page);
                parent = page;
            }
            await Place(_page, first);
        }

        static async Task Place(Page parent, Page page)
        {
            if (parent == null) { Destroy(Application.Current.MainPage); Application.Current.MainPage = page; }
            else if (parent is MasterDetailPage master)
            {
                Destroy(master.Detail);
                master.Detail = page;
                master.IsPresented = (master as IMasterDetailPageOptions)?.IsPresentedAfterNavigation ?? false;
            }
            else if (parent is NavigationPage navigation) await navigation.PushAsync(page);
        }

        static void Destroy(Page page)
        {
            if (page is NavigationPage navigation) foreach (var child in navigation.Navigation.NavigationStack) Destroy(child);
            else (page?.BindingContext as IDestructible)?.Destroy();
        }
    }
}
