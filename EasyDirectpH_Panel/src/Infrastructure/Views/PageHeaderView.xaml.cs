/*
 * Code-behind of the wizard's page header: it loads its XAML layout and binds it to the header
 * view model it is given.
 */
using System.Windows.Controls;
using EasyDirectpH_Panel.Infrastructure.ViewModels;

namespace EasyDirectpH_Panel.Infrastructure.Views
{
    /// <summary>
    /// The header of the wizard page.
    /// </summary>
    public partial class PageHeaderView : UserControl
    {
        public PageHeaderView(IPageHeaderViewModel pageHeaderViewModel)
        {
            InitializeComponent();
            // Bindings in the header's XAML take their values from this view model.
            DataContext = pageHeaderViewModel;
        }
    }
}
