/*
 * Wizard navigation contract: back, next and cancel commands, the Can checks that go with them,
 * wizard cancellation and the current page header text.
 */
using Prism.Commands;

namespace EasyDirectpH_Panel.Infrastructure.ViewModels
{
    public interface INavigationViewModel
    {
        DelegateCommand DoBack { get ; }
        DelegateCommand DoNext { get; }
        DelegateCommand DoCancel { get; }
        bool CanCancel();
        void CancelWizard();
        bool CanNext();
        bool CanPrevious();
        string PageHeaderText();
    }
}
