/*
 * Hosts the navigation buttons and binds them to the view model. It also moves keyboard focus to
 * the Next button whenever a SetFocusEvent is published.
 */
using System;
using System.Windows.Controls;
using EasyDirectpH_Panel.Infrastructure.ViewModels;
using Prism.Events;

namespace EasyDirectpH_Panel.Infrastructure.Views
{
    /// <summary>
    /// The Back, Next and Cancel buttons of the wizard.
    /// </summary>
    public partial class NavigationView : UserControl
    {
        public NavigationView(INavigationViewModel navigationViewModel, IEventAggregator eventAggregator)
        {
            InitializeComponent();
            DataContext = navigationViewModel;
            // The focus change is marshalled to the UI thread, since a control may only be touched
            // there.
            eventAggregator.GetEvent<SetFocusEvent>().Subscribe(e => this.btnNext.Focus(), ThreadOption.UIThread);
        }
    }
}
