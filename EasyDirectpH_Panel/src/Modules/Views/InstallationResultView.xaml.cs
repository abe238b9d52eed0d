using EasyDirectpH_Panel.Modules.ViewModels;
using System.Windows.Controls;

namespace EasyDirectpH_Panel.Modules.Views
{
    /// <summary>
    /// Interaction logic for InstallationResultView.xaml
    /// </summary>
    public partial class InstallationResultView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of <see cref="InstallationResultView"/>
        /// </summary>
        public InstallationResultView(InstallationResultViewModel installationResultViewModel)
        {
            // The view model is injected by the container when this view is navigated to, then set
            // as the DataContext.
            InitializeComponent();
            DataContext = installationResultViewModel;
        }
    }
}
