using EasyDirectpH_Panel.Modules.ViewModels;
using System.Windows.Controls;

namespace EasyDirectpH_Panel.Modules.Views
{
    /// <summary>
    /// Interaction logic for SummaryView.xaml
    /// </summary>
    public partial class SummaryView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SummaryView"/>
        /// </summary>
        /// <param name="summaryViewModel"></param>
        public SummaryView(SummaryViewModel summaryViewModel)
        {
            // The injected view model becomes the DataContext after the XAML components are
            // created.
            InitializeComponent();
            this.DataContext = summaryViewModel;
        }
    }
}
