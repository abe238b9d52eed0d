/*
 * Lets the user pick, save, save-as and delete grid layouts for the one combination of instrument
 * type, measurement mode and measurement type fixed at construction. The list combines matching
 * default layouts with user layouts from the configuration singletons, and the remembered
 * selection for that combination is restored from the user configuration. Choosing a layout
 * applies it to the grid through the tab view helper, records it as the selection and writes the
 * user configuration. After a save, save-as or delete, a RefreshLayouts message is sent so
 * instances registered for the same combination reload their list.
 */
using CommunityToolkit.Mvvm.Messaging;
using EasyDirect.Common.Enums;
using EasyDirect.UI.Common.Commands;
using EasyDirect.UI.Common.Configuration;
using EasyDirect.UI.Controls.EasyDirectMsgBox;
using EasyDirect.UI.Controls.InputDialog;
using EasyDirect.UI.PH.Configuration;
using EasyDirect.UI.PH.EventArguments;
using EasyDirect.UI.PH.Helpers;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace EasyDirect.UI.PH.ViewModel
{
    public class LayoutSelectorViewModel : EasyDirectPhViewModelBase
    {
        /// <summary>
        /// These three values form the key that filters every layout list and message handled here.
        /// </summary>
        private readonly PhInstrumentType instrumentType;
        private readonly MeasurementModes measurementMode;
        private readonly MeasurementTypes measurementType;
        private FileItem selectedLayout;
        private ObservableCollection<FileItem> layoutFileCollection;
        private TabViewHelper layoutTabViewHelper;

        public LayoutSelectorViewModel(PhInstrumentType instrumentType, MeasurementModes measurementMode, MeasurementTypes measurementType)
        {
            this.instrumentType = instrumentType;
            this.measurementMode = measurementMode;
            this.measurementType = measurementType;
            this.SaveCommand = new RelayCommand(this.ExecuteSaveCommand);
            this.SaveasCommand = new RelayCommand(this.ExecuteSaveasCommand);
            this.DeleteCommand = new RelayCommand(this.ExecuteDeleteCommand);
            this.LoadLayouts();
            // Every RefreshLayouts message is received here; RefreshLayout ignores those for other
            // combinations.
            this.Messenger.Register<RefreshLayouts>(this, (r, w) => { this.RefreshLayout(w); });
        }

        private void RefreshLayout(RefreshLayouts refreshLayouts)
        {
            if (this.instrumentType == refreshLayouts.InstrumentType && this.measurementMode == refreshLayouts.MeasurementMode && this.measurementType == refreshLayouts.MeasurementType)
            {
                this.LoadLayouts();
            }
        }

        /// <summary>
        /// Default layouts come first, then user layouts. The remembered selection is matched by
        /// exact file name; if that name is no longer listed, SelectedLayout becomes null. Without
        /// a remembered selection, the first item is chosen, or null for an empty list. Either path
        /// goes through the SelectedLayout setter and so rewrites the user configuration.
        /// </summary>
        private void LoadLayouts()
        {
            this.LayoutFileCollection = [];
            EasyDirectpHConfiguration.Instance.DefaultLayouts.GridLayouts.Where(item => item.InstrumentType == this.instrumentType && item.MeasurementMode == this.measurementMode && item.MeasurementType == this.measurementType).ToList().ForEach(item => this.LayoutFileCollection.Add(item));
            EasyDirectpHUsersConfiguration.Instance.UserLayouts.GridLayouts.Where(item => item.InstrumentType == this.instrumentType && item.MeasurementMode == this.measurementMode && item.MeasurementType == this.measurementType).ToList().ForEach(item => this.LayoutFileCollection.Add(item));

            FileItem seletedGridLayout = EasyDirectpHUsersConfiguration.Instance.SelectedLayout.GridLayouts.FirstOrDefault(item => item.InstrumentType == this.instrumentType && item.MeasurementMode == this.measurementMode && item.MeasurementType == this.measurementType);
            if (seletedGridLayout != null)
            {
                this.SelectedLayout = this.layoutFileCollection?.FirstOrDefault(item => item.FileName.Equals(seletedGridLayout.FileName, System.StringComparison.Ordinal));
            }
            else
            {
                FileItem? defaultGrid = this.LayoutFileCollection.FirstOrDefault();
                this.SelectedLayout = defaultGrid;
            }
        }

        #region Public properties

        /// <summary>
        /// The selection made during construction had no helper to apply to, so the current layout
        /// is restored as soon as a helper is assigned.
        /// </summary>
        public TabViewHelper LayoutTabViewHelper
        {
            get => this.layoutTabViewHelper;
            set
            {
                this.layoutTabViewHelper = value;
                if (this.layoutTabViewHelper != null && this.selectedLayout != null)
                {
                    // A default layout's FilePath is appended to the private folder; a user
                    // layout's FilePath is used as it stands.
                    string layoutFilePath = selectedLayout.IsDefaultLayout ? EasyDirect.Common.Configuration.ConfigurationHelper.PrivateFolder + selectedLayout.FilePath : selectedLayout.FilePath;
                    this.layoutTabViewHelper.RestoreGridControlLayout(layoutFilePath);
                }
            }
        }

        public RelayCommand SaveCommand { get; private set; }

        public RelayCommand SaveasCommand { get; private set; }

        public RelayCommand DeleteCommand { get; private set; }

        public FileItem SelectedLayout
        {
            get
            {
                return this.selectedLayout;
            }

            set
            {
                this.selectedLayout = value;
                this.OnPropertyChanged(nameof(this.SelectedLayout));
                // Save and Delete re-evaluate their state whenever the selection changes.
                this.SaveCommand.RaiseCanExecuteChanged();
                this.DeleteCommand.RaiseCanExecuteChanged();

                if (this.LayoutTabViewHelper != null && this.selectedLayout != null)
                {
                    string layoutFilePath = selectedLayout.IsDefaultLayout ? EasyDirect.Common.Configuration.ConfigurationHelper.PrivateFolder + selectedLayout.FilePath : selectedLayout.FilePath;
                    this.LayoutTabViewHelper.RestoreGridControlLayout(layoutFilePath);
                }
                // The selection entry for this combination is replaced or added. A null selection
                // leaves the entry as it is, but the configuration is still serialized.
                int index = EasyDirectpHUsersConfiguration.Instance.SelectedLayout.GridLayouts.FindIndex(item => item.InstrumentType == this.instrumentType && item.MeasurementMode == this.measurementMode && item.MeasurementType == this.measurementType);
                if (selectedLayout != null)
                {
                    if (index != -1)
                    {
                        EasyDirectpHUsersConfiguration.Instance.SelectedLayout.GridLayouts[index] = selectedLayout;
                    }
                    else
                    {
                        EasyDirectpHUsersConfiguration.Instance.SelectedLayout.GridLayouts.Add(selectedLayout);
                    }
                }
                EasyDirectpHUsersConfiguration.SerializeConfig();
            }
        }

        public ObservableCollection<FileItem> LayoutFileCollection
        {
            get
            {
                return this.layoutFileCollection;
            }

            set
            {
                this.layoutFileCollection = value;
                this.OnPropertyChanged(nameof(this.LayoutFileCollection));
            }
        }
        #endregion

        #region Command Handlers

        private void ExecuteSaveasCommand()
        {
            // The mask allows up to 50 characters and excludes slash, colon, asterisk, question
            // mark, double quote, space, angle brackets and vertical bar.
            InputDialog dialog = new(Resources.Resource0251, Resources.Resource0252, Resources.Resource0010, Resources.Resource0011, DevExpress.Xpf.Editors.MaskType.RegEx, @"[^\/:*?"" <>|]{0,50}", HorizontalAlignment.Left);
            dialog.Owner = Application.Current.MainWindow;
            bool? result = dialog.ShowDialog();
            if (result == true)
            {
                // The duplicate check is case-insensitive on the trimmed name across both default
                // and user layouts; a clash shows an error and saves nothing.
                if (this.LayoutFileCollection.Any(item => item.FileName.Equals(dialog.InputValue.Trim(), System.StringComparison.OrdinalIgnoreCase)))
                {
                    EasyDirectMessageBox.Show(Application.Current.MainWindow, Resources.Resource0278, Resources.Resource0001, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                    return;
                }
                // The helper returns the saved path, and the displayed FileName is derived from it
                // without its extension.
                string path = this.LayoutTabViewHelper.SaveAsGridControlLayout(dialog.InputValue.Trim());
                FileItem layout = new()
                {
                    FileName = Path.GetFileNameWithoutExtension(path),
                    FilePath = path,
                    InstrumentType = this.instrumentType,
                    MeasurementMode = this.measurementMode,
                    MeasurementType = this.measurementType
                };
                EasyDirectpHUsersConfiguration.Instance.UserLayouts.GridLayouts.Add(layout);
                // Setting SelectedLayout before the item is in the list still persists it as the
                // selection and restores the just-saved file to the grid.
                this.SelectedLayout = layout;
                LayoutFileCollection.Add(layout);
                this.Messenger.Send(new RefreshLayouts(this.instrumentType, this.measurementMode, this.measurementType));
            }
        }

        /// <summary>
        /// Does nothing without a selection.
        /// </summary>
        private void ExecuteSaveCommand()
        {
            if (this.selectedLayout == null)
            {
                return;
            }

            // A default layout is saved where it is restored from, below the private folder.
            LayoutTabViewHelper.SaveGridControlLayout(this.selectedLayout.IsDefaultLayout ? EasyDirect.Common.Configuration.ConfigurationHelper.PrivateFolder + this.selectedLayout.FilePath : this.selectedLayout.FilePath);
            this.Messenger.Send(new RefreshLayouts(this.instrumentType, this.measurementMode, this.measurementType));
        }

        /// <summary>
        /// Nothing happens unless the user answers Yes and a file exists at the stored FilePath.
        /// The layout is then dropped from the list, the user layouts and the selection entries,
        /// and the first remaining layout is selected, which persists the configuration.
        /// </summary>
        private void ExecuteDeleteCommand()
        {
            MessageBoxResult result = EasyDirectMessageBox.Show(Application.Current.MainWindow, Resources.Resource0279, Resources.Resource0001, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
            if (result == MessageBoxResult.Yes)
            {
                if (this.selectedLayout != null && File.Exists(this.selectedLayout.FilePath))
                {
                    File.Delete(this.selectedLayout.FilePath);
                    var layout = selectedLayout;
                    LayoutFileCollection.Remove(layout);
                    EasyDirectpHUsersConfiguration.Instance.UserLayouts.GridLayouts.Remove(layout);
                    EasyDirectpHUsersConfiguration.Instance.SelectedLayout.GridLayouts.Remove(layout);
                    this.SelectedLayout = LayoutFileCollection.FirstOrDefault();
                    this.Messenger.Send(new RefreshLayouts(this.instrumentType, this.measurementMode, this.measurementType));
                }
            }
        }

        #endregion
    }
}
