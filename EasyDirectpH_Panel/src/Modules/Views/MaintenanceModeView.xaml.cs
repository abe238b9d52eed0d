using EasyDirectpH_Panel.Modules.ViewModels;
using System.Windows.Controls;

namespace EasyDirectpH_Panel.Modules.Views
{
    /// <summary>
    /// Interaction logic for MaintenanceModeView.xaml
    /// </summary>
    public partial class MaintenanceModeView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of <see cref="MaintenanceModeView"/>
        /// </summary>
        /// <param name="maintenanceViewModel"></param>
        public MaintenanceModeView(MaintenanceViewModel maintenanceViewModel)
        {
            // The DataContext is set after InitializeComponent, so the view model is the binding
            // source for the elements created from the XAML.
            InitializeComponent();
            DataContext = maintenanceViewModel;
        }
    }
}
