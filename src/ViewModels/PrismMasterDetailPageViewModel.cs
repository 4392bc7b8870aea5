/*
 * Menu view model whose one command navigates to the page named by its parameter, through the
 * navigation service given to its constructor.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;

namespace TimeYourBites.ViewModels
{
    public class PrismMasterDetailPageViewModel : BindableBase
    {
        public PrismMasterDetailPageViewModel(INavigationService navigationService)
        {
            OnNavigateCommand = new DelegateCommand<string>(async name => await navigationService.NavigateAsync(name));
        }

        public DelegateCommand<string> OnNavigateCommand { get; }
    }
}
