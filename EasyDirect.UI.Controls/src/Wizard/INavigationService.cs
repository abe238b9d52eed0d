/*
 * Contract for navigating a Frame inside a window, re-raising the frame's navigation events,
 * showing errors and keeping named variables shared across pages; GetVariable reads a variable as
 * a requested type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace EasyDirect.UI.Controls.Wizard
{
    public interface INavigationService
    {
        object this[string variableKey] { get; set; }

        bool CanNavigateBack { get; }

        event NavigatingCancelEventHandler Navigating;

        event NavigatedEventHandler Navigated;

        event LoadCompletedEventHandler LoadCompleted;

        void NavigateTo(Uri pageUri);

        void NavigateTo(Page page);

        void GoBack();

        Frame MainFrame { get; set; }

        Window MainWindow { get; set; }

        void DisplayError(string message, string caption);

        T GetVariable<T>(string variableKey);
    }
}
