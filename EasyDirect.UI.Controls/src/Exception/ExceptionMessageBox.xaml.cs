/*
 * Shows an exception to the user in a modal window: a message line plus a tree with one branch for
 * each exception in the inner-exception chain, listing its type and each non-null public property.
 * While the tree is built, BuildTreeLayer also collects a plain-text block for each exception in
 * exceptionInformationList. ClipboardClick joins these blocks under an assembly-and-time header
 * and copies them to the clipboard. The static Show methods create and show the window on the
 * application dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Logging;
using EasyDirect.Common.SanityChecks;

namespace EasyDirect.UI.Controls.Exception
{
    [ExcludeFromCodeCoverage]
    public partial class ExceptionMessageBox : DXWindow
    {
        /// <summary>
        /// Kept so that the clipboard text still has the message after a tree selection has
        /// replaced textBox's contents.
        /// </summary>
        private readonly String userExceptionMessage;
        private readonly List<String> exceptionInformationList = new List<string>();
            
        public ExceptionMessageBox(System.Exception e, string userExceptionMessage)
        {
            // Both arguments are required; the message may be empty but not null.
            ContractChecks.Requires<EasyDirectException>(e != null, "e is null");
            ContractChecks.Requires<EasyDirectException>(userExceptionMessage != null, "userExceptionMessage is null");
            
            InitializeComponent();

            this.userExceptionMessage = userExceptionMessage;
            textBox.Text = userExceptionMessage;
            txtExceptionMessage.Text = userExceptionMessage;

            // Root node for the outermost exception; nested exceptions become child nodes under
            // their InnerException entry.
            var parent = new TreeViewItem { Header = "Exception" };
            parent.ExpandSubtree();
            BuildTreeLayer(e, parent);
            treeView.Items.Add(parent);
        }
        
        /// <summary>
        /// Adds a Type leaf and a leaf for each public property with a non-null value, and recurses
        /// into InnerException as a child TreeViewItem. This exception's text block is added to the
        /// list only after the loop, so an inner exception's block lands before its outer one: for
        /// an outer exception wrapping one inner exception, the list holds inner, then outer.
        /// </summary>
        private void BuildTreeLayer(System.Exception e, TreeViewItem parent)
        {
            string exceptionInfo = "\n\r\n\r" + e.GetType() + "\n\r\n\r";
            // The tree shows each leaf's Header, while TreeViewStringSet.ToString supplies Content
            // to the detail text box.
            parent.DisplayMemberPath = "Header";
            parent.Items.Add(new TreeViewStringSet { Header = "Type", Content = e.GetType().ToString() });
            // Reads every public property by reflection, so derived exception types show their own
            // properties too.
            foreach (var pi in e.GetType().GetProperties())
            {
                var value = pi.GetValue(e, null);
                if (value != null)
                {
                    if (pi.Name == "InnerException")
                    {
                        var currentNode = new TreeViewItem { Header = pi.Name };
                        BuildTreeLayer(e.InnerException, currentNode);
                        parent.Items.Add(currentNode);
                    }
                    else
                    {
                        var currentNode = new TreeViewStringSet { Header = pi.Name, Content = value.ToString()};
                        parent.Items.Add(currentNode);
                        // The InnerException entry adds no text here; its details come from its
                        // own recursive call.
                        exceptionInfo += currentNode.Header + "\n\r\n\r" + currentNode.Content + "\n\r\n\r";
                    }
                }
            }

            if(exceptionInformationList != null)
                exceptionInformationList.Add(exceptionInfo);
        }

        private void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Selecting a nested exception node shows only the word Exception; selecting a leaf
            // shows its Content through TreeViewStringSet.ToString.
            textBox.Text = e.NewValue.GetType() == typeof(TreeViewItem) ? "Exception" : e.NewValue.ToString();
        }

        private void ClipboardClick(object sender, RoutedEventArgs e)
        {
            var assembly = Assembly.GetEntryAssembly();
            // The entry assembly can be null, for example when the process is hosted from
            // unmanaged code, so a placeholder name is used instead.
            var executingAssembly = assembly == null ? "<Unknown>" : assembly.GetName().FullName;
            // The invariant culture keeps the timestamp format the same on every machine.
            var executingTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss:fff", System.Globalization.CultureInfo.InvariantCulture);

            var fullException = "!==================================================================================================================================================!";
            fullException += Environment.NewLine + "Assembly Information : " + executingAssembly + " Launched at " + executingTime;
            fullException += "!==================================================================================================================================================!" + Environment.NewLine;
            fullException += userExceptionMessage + "\n\r\n\r";

            // Appends the per-exception blocks in list order, innermost exception first.
            fullException = exceptionInformationList.Aggregate(fullException, (current, info) => string.Concat(current, info));

            Clipboard.SetText(fullException);
        }

        private void ExitClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        public static void Show(System.Exception e, string userExceptionMessage)
        {
            // The box is created, owned and shown on the application dispatcher, so callers from
            // other threads (an unhandled exception raised off the UI thread) get a box as well.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                var msgBox = new ExceptionMessageBox(e, userExceptionMessage);
                
                if (Application.Current.MainWindow != null)
                {
                    try
                    {
                        // Setting Owner can throw InvalidOperationException, for example when the
                        // main window has not been shown yet; the error is then logged and the box
                        // opens without an owner.
                        msgBox.Owner = Application.Current.MainWindow;
                    }
                    catch (InvalidOperationException ex)
                    {
                        Logger.LogError(ex);
                    }
                }

                msgBox.ShowDialog();
            }));
        }

        public static void Show(System.Exception exception)
        {
            // Uses the exception's own message as the user message.
            Show(exception, exception.Message);
        }

        /// <summary>
        /// Leaf item of the tree: Header is shown in the tree through DisplayMemberPath, and
        /// ToString returns Content for the detail text box.
        /// </summary>
        private class TreeViewStringSet
        {
            public string Header { get; set; }

            public string Content { get; set; }

            public override string ToString()
            {
                return Content;
            }
        }
    }
}
