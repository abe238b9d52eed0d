/*
 * Implements INavigationService over a WPF Frame and its host window. The MainFrame setter hooks
 * the frame's navigation events, which are re-raised to this service's subscribers, and after each
 * navigation the page title is copied to the window. Named variables live in one dictionary that
 * is emptied when a window is assigned and when it starts closing, so they last only for one
 * window session. Navigation calls do nothing until MainFrame is set.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using EasyDirect.UI.Controls.EasyDirectMsgBox;
using MenuItem = System.Windows.Controls.MenuItem;

namespace EasyDirect.UI.Controls.Wizard
{
    public class NavigationService : INavigationService
    {
        /// <summary>
        /// Shared store behind the indexer and GetVariable; keys are compared case-sensitively.
        /// </summary>
        private readonly Dictionary<string, object> navigationVariables;
        private Frame mainFrame;
        private Window mainWindow;

        public NavigationService()
        {
            navigationVariables = new Dictionary<string, object>();
        }

        public Frame MainFrame
        {
            get
            {
                return mainFrame;
            }
            set
            {
                mainFrame = value;

                if (MainFrame != null)
                {
                    // Removing before adding keeps a single subscription per handler when the same
                    // frame is assigned again.
                    MainFrame.Navigating -= MainFrameOnNavigating;
                    MainFrame.Navigating += MainFrameOnNavigating;

                    MainFrame.Navigated -= MainFrameOnNavigated;
                    MainFrame.Navigated += MainFrameOnNavigated;

                    MainFrame.LoadCompleted -= MainFrameOnLoadCompleted;
                    MainFrame.LoadCompleted += MainFrameOnLoadCompleted;
                }
            }
        }

        /// <summary>
        /// Reading a missing or null key gives null; writing replaces an existing key or adds a new
        /// one, and a null key reaches Dictionary.Add, which throws ArgumentNullException.
        /// </summary>
        public object this[string variableKey]
        {
            get
            {
                if (variableKey != null && navigationVariables != null && navigationVariables.ContainsKey(variableKey))
                {
                    return navigationVariables[variableKey];
                }

                return null;
            }
            set
            {
                if (variableKey != null && navigationVariables != null && navigationVariables.ContainsKey(variableKey))
                {
                    navigationVariables[variableKey] = value;
                }
                else
                {
                    if(navigationVariables != null)
                        navigationVariables.Add(variableKey, value);
                }
            }
        }

        public Window MainWindow
        {
            get
            {
                return mainWindow;
            }
            set
            {
                mainWindow = value;
                // Any variables from the previous window are dropped when a window is assigned.
                if(navigationVariables != null)
                    navigationVariables.Clear();

                if (mainWindow != null)
                {
                    // Lets the variables be cleared again when this window begins closing.
                    mainWindow.Closing += MainWindowOnClosing;
                }
            }
        }

        private void MainWindowOnClosing(object sender, System.ComponentModel.CancelEventArgs cancelEventArgs)
        {
            navigationVariables.Clear();
            // Unsubscribes so the closed window no longer holds a delegate pointing back to this
            // service.
            mainWindow.Closing -= MainWindowOnClosing;
        }

        public bool CanNavigateBack
        {
            get
            {
                return MainFrame != null && MainFrame.CanGoBack;
            }
        }

        public event NavigatingCancelEventHandler Navigating;

        public event NavigatedEventHandler Navigated;

        public event LoadCompletedEventHandler LoadCompleted;

        public void NavigateTo(Uri pageUri)
        {
            if (MainFrame != null)
            {
                MainFrame.Navigate(pageUri);
            }
        }

        public void NavigateTo(Page page)
        {
            if (MainFrame != null)
            {
                MainFrame.Navigate(page);
            }
        }

        public void GoBack()
        {
            // Checking CanGoBack first makes GoBack do nothing when the back history is empty,
            // instead of letting Frame.GoBack throw.
            if (MainFrame != null && MainFrame.CanGoBack)
            {
                MainFrame.GoBack();
            }
        }

        private void MainFrameOnNavigating(object sender, NavigatingCancelEventArgs navigatingCancelEventArgs)
        {
            if (Navigating != null)
            {
                Navigating(sender, navigatingCancelEventArgs);
            }
        }

        private void MainFrameOnNavigated(object sender, NavigationEventArgs navigationEventArgs)
        {
            if (Navigated != null)
            {
                Navigated(sender, navigationEventArgs);
            }

            // The window title changes only for Page content that has a non-empty title.
            var page = mainFrame.Content as Page;
            if (page != null && MainWindow != null && !string.IsNullOrEmpty(page.Title))
            {
                MainWindow.Title = page.Title;
            }
        }

        private void MainFrameOnLoadCompleted(object sender, NavigationEventArgs navigationEventArgs)
        {
            if (LoadCompleted != null)
            {
                LoadCompleted(sender, navigationEventArgs);
            }
        }

        /// <summary>
        /// Shows the error on the window's UI thread with an OK button and the Error icon; the
        /// box's result is not used.
        /// </summary>
        public void DisplayError(string message, string caption)
        {
            if (MainWindow != null)
            {
                MainWindow.Dispatcher.Invoke(() =>
                {
                    EasyDirectMessageBox.Show(MainWindow, message, caption, MessageBoxButton.OK, MessageBoxImage.Error,
                        MessageBoxResult.None);
                });
            }
            else
            {
                // Without a wizard window, the application's dispatcher and main window are used;
                // a null main window gives an unowned, topmost box.
                var messageToDispatch = message;
                var captionToDispatch = caption;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    EasyDirectMessageBox.Show(Application.Current.MainWindow,
                        messageToDispatch, captionToDispatch,
                        MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                });
            }
        }

        /// <summary>
        /// Returns the stored value cast to T when it already is a T; otherwise it converts the
        /// value with Convert.ChangeType in the invariant culture, using the underlying type for
        /// Nullable&lt;T&gt;. A stored "42" read as int? gives 42, while "abc" read as int fails
        /// conversion and gives 0. Missing keys, null keys and any conversion error all yield
        /// default(T).
        /// </summary>
        public T GetVariable<T>(string variableKey)
        {
            if (variableKey != null && navigationVariables != null && navigationVariables.ContainsKey(variableKey))
            {
                try
                {
                    var value = navigationVariables[variableKey];
                    if (value is T)
                    {
                        return (T)value;
                    }

                    var targetType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                    return (T)Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
                }
                catch
                {
                    return default(T);
                }
            }

            return default(T);
        }
    }
}
