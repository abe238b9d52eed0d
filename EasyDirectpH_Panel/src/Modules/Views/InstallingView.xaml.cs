/*
 * Shows the installing page: the view model comes in through the constructor and becomes the
 * DataContext for the page's bindings.
 */
using EasyDirectpH_Panel.Modules.ViewModels;
using System.Windows.Controls;

namespace EasyDirectpH_Panel.Modules.Views
{
    /// <summary>
    /// The page shown while installing.
    /// </summary>
    public partial class InstallingView : UserControl
    {
        public InstallingView(InstallingViewModel installingViewModel)
        {
            InitializeComponent();
            DataContext = installingViewModel;
        }
    }
}
