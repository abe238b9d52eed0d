using EasyDirectpH_Panel.Modules.ViewModels;
using System.Windows.Controls;

namespace EasyDirectpH_Panel.Modules.Views
{
    /// <summary>
    /// Interaction logic for EULAView.xaml
    /// </summary>
    public partial class EULAView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of <see cref="EULAView"/>
        /// </summary>
        /// <param name="eulaviewmodel"></param>
        public EULAView(EULAViewModel eulaviewmodel)
        {
            // AssociatedView is handed to the view model so it holds a reference to this view; the
            // view model exposes no getter for it.
            InitializeComponent();
            this.DataContext = eulaviewmodel;
            eulaviewmodel.AssociatedView = this;
        }
    }
}
