/*
 * Shows the welcome page: the view model comes in through the constructor and becomes the
 * DataContext for the page's bindings.
 */
using EasyDirectpH_Panel.Modules.ViewModels;
using System.Windows.Controls;

namespace EasyDirectpH_Panel.Modules.Views
{
    /// <summary>
    /// The welcome page.
    /// </summary>
    public partial class WelcomeView : UserControl
    {
        public WelcomeView(WelcomeViewModel welcomeViewModel)
        {
            InitializeComponent();
            DataContext = welcomeViewModel;
        }
    }
}
