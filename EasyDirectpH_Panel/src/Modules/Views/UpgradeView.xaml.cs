using EasyDirectpH_Panel.Modules.ViewModels;
using System.Windows.Controls;

namespace EasyDirectpH_Panel.Modules.Views
{
    /// <summary>
    /// Interaction logic for UpgradeView.xaml
    /// </summary>
    public partial class UpgradeView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of <see cref="UpgradeView"/>
        /// </summary>
        /// <param name="upgradeviewmodel"></param>
        public UpgradeView(UpgradeViewModel upgradeviewmodel)
        {
            // UpgradeText, IsWarningShown, ImagePath and DriverWarningText are bound against this
            // view model once it becomes the DataContext.
            InitializeComponent();
            DataContext = upgradeviewmodel;
        }
    }
}
