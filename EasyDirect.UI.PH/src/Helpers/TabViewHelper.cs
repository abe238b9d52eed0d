using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Windows;

using CommunityToolkit.Mvvm.Messaging;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using DevExpress.Xpf.Editors.Native;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;

using EasyDirect.Common.Configuration;

namespace EasyDirect.UI.PH.Helpers
{
    /// <summary>
    /// Helper class used to share common behavior of the TabView View Grid's between Ph, pH Slope and pH Manual.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class TabViewHelper
    {
        /// <summary>
        /// The docking layout is saved and restored under this fixed name inside the current layout
        /// folder, so every instance sharing a folder shares one docking file.
        /// </summary>
        private const string ConstantDockLayoutManagerXmlName = "DockLayoutManager.xml";

        private readonly string measurementModeName;

        private string layoutFolder;
        private TreeListControl gridControl;
        private DockLayoutManager dockLayoutManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="TabViewHelper"/> class.
        /// </summary>
        public TabViewHelper(string measurementMode)
        {
            // The measurement mode name becomes the last segment of the layout folder path, which
            // keeps Ph, pH Slope and pH Manual layouts apart.
            measurementModeName = measurementMode;

            // register to the form closing event
            WeakReferenceMessenger.Default.Register<CancelEventArgs>(this, (r, m) => this.OnClosing(m));
        }

        /// <summary>
        /// Gets the grid control and this way allow access to TreeList Control.
        /// </summary>
        internal TreeListControl GetTreeListControl => gridControl;

        /// <summary>
        /// Runs when a CancelEventArgs message is sent on closing. Before the dock layout manager
        /// has loaded, layoutFolder is null and nothing is saved.
        /// </summary>
        private void OnClosing(CancelEventArgs eventArgs)
        {
            var fileName = layoutFolder + @"\" + ConstantDockLayoutManagerXmlName;
            dockLayoutManager?.SaveLayoutToXml(fileName);
        }

        /// <summary>
        /// Event handler for the <see cref="DockLayoutManager"/> OnShowingDockHints control.
        /// <para>Implements a workaround to TotoPro PEPL-7076</para>
        /// <para>Workaround is to disable the DockHint.DockPanels</para>
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="ShowingDockHintsEventArgs"/> instance containing the event data.
        /// </param>
        public void OnShowingDockHints(object sender, ShowingDockHintsEventArgs e)
        {
            e.Disable(DockHint.DockPanels);
        }

        /// <summary>
        /// Event handler for the <see cref="TreeListControl"/> loaded control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="RoutedEventArgs"/> instance containing the event data.
        /// </param>
        public void OnGridControlLoaded(object sender, RoutedEventArgs e)
        {
            // A sender that is not a TreeListControl leaves gridControl null, and every grid
            // operation below then does nothing.
            this.gridControl = sender as TreeListControl;
            if (this.gridControl != null)
            {
                // Example: a grid Tag "Results" in mode "Slope" gives
                // "<PublicFolder>\Layouts\Results\Slope". A null Tag formats as an empty segment.
                this.layoutFolder = string.Format(
                    CultureInfo.InvariantCulture,
                    @"{0}\Layouts\{1}\{2}",
                    ConfigurationHelper.PublicFolder,
                    this.gridControl.Tag,
                    this.measurementModeName);

                // Both loaded handlers set layoutFolder, so whichever control loads last decides
                // the folder used for saves.
                if (!Directory.Exists(this.layoutFolder))
                {
                    Directory.CreateDirectory(this.layoutFolder);
                }
            }
        }

        /// <summary>
        /// Event handler for the <see cref="TreeListControl"/> layout updated and set the highlited text equal to the searched string.
        /// </summary>
        /// <param name="searchString">
        /// String used to search.
        /// </param>
        public void OnGridControlLayoutUpdated(string searchString)
        {
            if (this.gridControl != null)
            {
                foreach (var col in this.gridControl.Columns)
                {
                    // Only columns whose edit settings are TextEditSettings get highlighting;
                    // other column editors are skipped.
                    if (col.ActualEditSettings is TextEditSettings settings)
                    {
                        LookUpEditHelper.SetHighlightedText(settings, searchString, DevExpress.Data.Filtering.FilterCondition.Contains);
                    }
                }
            }
        }

        /// <summary>
        /// Event handler for the <see cref="DockLayoutManager"/> loaded control.
        /// </summary>
        /// <param name="sender">
        /// The source of the event.
        /// </param>
        /// <param name="e">
        /// A <see cref="RoutedEventArgs"/> instance containing the event data.
        /// </param>
        public void OnDockLayoutManagerLoaded(object sender, RoutedEventArgs e)
        {
            this.dockLayoutManager = sender as DockLayoutManager;
            if (this.dockLayoutManager != null)
            {
                this.layoutFolder = string.Format(
                    CultureInfo.InvariantCulture,
                    @"{0}\Layouts\{1}\{2}",
                    ConfigurationHelper.PublicFolder,
                    this.dockLayoutManager.Tag,
                    this.measurementModeName);

                if (!Directory.Exists(this.layoutFolder))
                {
                    Directory.CreateDirectory(this.layoutFolder);
                }

                // The docking layout is restored only after the folder exists. A first run with no
                // saved file keeps the XAML layout.
                var fileName = layoutFolder + @"\" + ConstantDockLayoutManagerXmlName;
                if (File.Exists(fileName))
                {
                    this.dockLayoutManager.RestoreLayoutFromXml(fileName);
                }
            }
        }

        /// <summary>
        /// Save the current grid control layout to a file with the given name in the layout folder.
        /// </summary>
        /// <param name="fileName">
        /// The filename to be used when saving.
        /// </param>
        /// <returns>Xml file path.</returns>
        public string SaveAsGridControlLayout(string fileName)
        {
            // Example: "MyView" gives "<layoutFolder>\MyView.xml". The path is returned even when
            // no grid is loaded and nothing was written.
            var filePath = layoutFolder + @"\" + fileName + ".xml";

            this.gridControl?.SaveLayoutToXml(filePath);

            return filePath;
        }

        /// <summary>
        /// Save the current grid control layout to the given file path.
        /// </summary>
        /// <param name="filePath">
        /// The file path to be used when saving.
        /// </param>
        public void SaveGridControlLayout(string filePath)
        {
            if (this.gridControl != null)
            {
                this.gridControl.SaveLayoutToXml(filePath);
            }
        }

        /// <summary>
        /// Restore the a grid control layout from the given file path.
        /// </summary>
        /// <param name="filePath">
        /// The file path.
        /// </param>
        public void RestoreGridControlLayout(string filePath)
        {
            // A missing file is ignored rather than raising an error, so the current layout stays
            // as it is.
            if (this.gridControl != null && File.Exists(filePath))
            {
                this.gridControl.RestoreLayoutFromXml(filePath);
            }
        }

        /// <summary>
        /// Refresh the grid control data.
        /// </summary>
        public void RefreshData()
        {
            this.gridControl?.RefreshData();
        }

        /// <summary>
        /// Hack to refresh the grid control filter string. Adds OR 0 to the filter string and then set back
        /// to trigger the layout to be updated when grid search is getting cleared.
        /// </summary>
        public void RefreshFilterString()
        {
            if (this.gridControl != null)
            {
                // Assigning a different string and then the original forces the grid to take the
                // filter again. Setting the same value once would not trigger an update.
                var str = this.gridControl.FilterString;
                this.gridControl.FilterString = str + " OR 0";
                this.gridControl.FilterString = str;
            }
        }

        /// <summary>
        /// Auto-sizes every column of the TreeListView.
        /// </summary>
        public void BestFitAllColumns()
        {
            var view = this.gridControl?.View;
            if (view != null)
            {
                foreach (var column in view.VisibleColumns)
                {
                    // VisibleColumns is enumerated as the base type, so each item is cast to
                    // BaseColumn for BestFitColumn.
                    view.BestFitColumn((BaseColumn)column);
                }
            }
        }

        /// <summary>
        /// Shows the column chooser.
        /// </summary>
        public void ShowColumnChooser()
        {
            var view = this.gridControl?.View;
            view?.ShowColumnChooser();
        }

        /// <summary>
        /// Hide the column chooser.
        /// </summary>
        public void HideColumnChooser()
        {
            var view = this.gridControl?.View;
            view?.HideColumnChooser();
        }

        /// <summary>
        /// Gets a value indicating whether column chooser is currently visible.
        /// </summary>
        /// <returns>Return true or false.</returns>
        public bool IsColumnChooserVisible()
        {
            var view = this.gridControl?.View;
            // With no grid or no view loaded this reports false.
            return view?.IsColumnChooserVisible ?? false;
        }
    }
}
