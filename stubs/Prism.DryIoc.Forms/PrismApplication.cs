// Stand-in for Prism's application class.
using Prism.Ioc;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.DryIoc
{
    public abstract class PrismApplication : Application
    {
        /// <summary>
        /// Built directly, not resolved from a container as in Prism.
        /// </summary>
        protected INavigationService NavigationService { get; } = new PageNavigationService(null);

        protected PrismApplication(IPlatformInitializer initializer)
        {
            var containerRegistry = new ContainerRegistry();
            initializer?.RegisterTypes(containerRegistry);
            RegisterTypes(containerRegistry);
            OnInitialized();
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);
        protected abstract void OnInitialized();
    }
}
