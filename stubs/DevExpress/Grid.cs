// Stand-in for DevExpress.Xpf.Grid (tree list and grid controls): plain WPF controls with the
// members the project calls; they draw nothing of the rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid.TreeList;

namespace DevExpress.Xpf.Grid
{
    public enum MultiSelectMode
    {
        None,
        Row
    }

    public abstract class BaseColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(object), typeof(BaseColumn));

        public string FieldName { get; set; }

        public object Header
        {
            get { return this.GetValue(HeaderProperty); }
            set { this.SetValue(HeaderProperty, value); }
        }

        /// <summary>The caption shown: the Header, else the field name.</summary>
        public object HeaderCaption => this.Header ?? this.FieldName;
    }

    public abstract class ColumnBase : BaseColumn
    {
        public ColumnSortOrder SortOrder { get; set; }

        public BaseEditSettings EditSettings { get; set; }

        public BaseEditSettings ActualEditSettings => this.EditSettings;
    }

    public class TreeListColumn : ColumnBase
    {
    }

    public class GridColumn : ColumnBase
    {
    }

    /// <summary>Rows and columns of one grid, bound to its ItemsSource.</summary>
    public abstract class DataControlBase : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(object), typeof(DataControlBase), new PropertyMetadata(null, OnItemsSourceChanged));

        public event EventHandler<ItemsSourceChangedEventArgs> ItemsSourceChanged;

        public object ItemsSource
        {
            get { return this.GetValue(ItemsSourceProperty); }
            set { this.SetValue(ItemsSourceProperty, value); }
        }

        public static readonly DependencyProperty FilterCriteriaProperty = DependencyProperty.Register(
            "FilterCriteria", typeof(CriteriaOperator), typeof(DataControlBase));

        public string FilterString { get; set; }

        public CriteriaOperator FilterCriteria
        {
            get { return (CriteriaOperator)this.GetValue(FilterCriteriaProperty); }
            set { this.SetValue(FilterCriteriaProperty, value); }
        }

        /// <summary>The selected rows, a list XAML may bind to the view model's (the stand-in only stores it).</summary>
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register(
            "SelectedItems", typeof(IList), typeof(DataControlBase));

        protected DataControlBase()
        {
            this.SelectedItems = new ObservableCollection<object>();
        }

        public MultiSelectMode SelectionMode { get; set; }

        public IList SelectedItems
        {
            get { return (IList)this.GetValue(SelectedItemsProperty); }
            set { this.SetValue(SelectedItemsProperty, value); }
        }

        public object SelectedItem { get; set; }

        /// <summary>
        /// Counts every source row and ignores FilterCriteria and FilterString, while DevExpress
        /// counts only the rows that pass the filter.
        /// </summary>
        public int VisibleRowCount => this.Rows.Count;

        protected IList<object> Rows
        {
            get
            {
                object source = this.ItemsSource is IListSource listSource ? listSource.GetList() : this.ItemsSource;
                return source is IEnumerable items ? items.Cast<object>().ToList() : new List<object>();
            }
        }

        public object GetRow(int rowHandle)
        {
            var rows = this.Rows;
            return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
        }

        public int GetRowHandleByVisibleIndex(int visibleIndex)
        {
            // Returns the index unchanged, while DevExpress maps visible indexes through sorting,
            // grouping and filtering to row handles.
            return visibleIndex;
        }

        /// <summary>
        /// Does nothing, while DevExpress rereads the data source; Rows is rebuilt from ItemsSource
        /// on each read anyway.
        /// </summary>
        public void RefreshData()
        {
        }

        /// <summary>
        /// Writes no file, and RestoreLayoutFromXml below restores nothing, unlike DevExpress,
        /// which saves and loads the grid layout as XML.
        /// </summary>
        public void SaveLayoutToXml(string path)
        {
        }

        public void RestoreLayoutFromXml(string path)
        {
        }

        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (DataControlBase)d;
            control.ItemsSourceChanged?.Invoke(control, new ItemsSourceChangedEventArgs());
        }
    }

    public class TreeListControl : DataControlBase
    {
        /// <summary>
        /// The stub raises this only through OnSelectionChanged and never from user clicks, as it
        /// draws no rows to select.
        /// </summary>
        public event EventHandler<TreeListSelectionChangedEventArgs> SelectionChanged;

        public TreeListView View { get; set; }

        public TreeListControl()
        {
            this.ColumnProvider = new GridControlColumnProvider { Columns = this.Columns };
        }

        public ObservableCollection<TreeListColumn> Columns { get; } = new ObservableCollection<TreeListColumn>();

        /// <summary>The columns, for a search control's ColumnProvider.</summary>
        public GridControlColumnProviderBase ColumnProvider { get; }

        protected void OnSelectionChanged(TreeListSelectionChangedEventArgs args)
        {
            this.SelectionChanged?.Invoke(this, args);
        }
    }

    public class GridControl : DataControlBase
    {
        public TableView View { get; set; }

        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();
    }

    public abstract class DataViewBase : Control
    {
        public bool PrintSelectedRowsOnly { get; set; }

        public bool IsColumnChooserVisible { get; private set; }

        public ObservableCollection<ColumnBase> VisibleColumns { get; } = new ObservableCollection<ColumnBase>();

        /// <summary>
        /// Leaves column widths as they are, here and in BestFitColumns, while DevExpress sizes
        /// columns to fit their content.
        /// </summary>
        public void BestFitColumn(BaseColumn column)
        {
        }

        public void BestFitColumns()
        {
        }

        /// <summary>
        /// Only sets the flag and opens no chooser window, while DevExpress shows one.
        /// </summary>
        public void ShowColumnChooser()
        {
            this.IsColumnChooserVisible = true;
        }

        public void HideColumnChooser()
        {
            this.IsColumnChooserVisible = false;
        }
    }

    public class TreeListView : DataViewBase
    {
        public string KeyFieldName { get; set; }

        public string ParentFieldName { get; set; }
    }

    public class TableView : DataViewBase
    {
    }

    public class ItemsSourceChangedEventArgs : EventArgs
    {
    }

    public class CanUnselectRowEventArgs : EventArgs
    {
        public bool CanUnselectRow { get; set; } = true;
    }

    public abstract class GridControlColumnProviderBase
    {
        public IList Columns { get; set; } = new List<object>();
    }

    public class GridControlColumnProvider : GridControlColumnProviderBase
    {
    }

    /// <summary>Search box of a grid; derived controls build FilterCriteria from SearchText and the ColumnProvider.</summary>
    public class GridSearchControl : Control
    {
        public static readonly DependencyProperty SearchTextProperty = DependencyProperty.Register(
            "SearchText", typeof(string), typeof(GridSearchControl), new PropertyMetadata(null, OnSearchInputChanged));

        public string SearchText
        {
            get { return (string)this.GetValue(SearchTextProperty); }
            set { this.SetValue(SearchTextProperty, value); }
        }

        public static readonly DependencyProperty ColumnProviderProperty = DependencyProperty.Register(
            "ColumnProvider", typeof(object), typeof(GridSearchControl), new PropertyMetadata(null, OnSearchInputChanged));

        public static readonly DependencyProperty FilterCriteriaProperty = DependencyProperty.Register(
            "FilterCriteria", typeof(CriteriaOperator), typeof(GridSearchControl));

        public object ColumnProvider
        {
            get { return this.GetValue(ColumnProviderProperty); }
            set { this.SetValue(ColumnProviderProperty, value); }
        }

        public CriteriaOperator FilterCriteria
        {
            get { return (CriteriaOperator)this.GetValue(FilterCriteriaProperty); }
            set { this.SetValue(FilterCriteriaProperty, value); }
        }

        protected virtual void UpdateFilterCriteria()
        {
        }

        private static void OnSearchInputChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GridSearchControl)d).UpdateFilterCriteria();
        }
    }
}

namespace DevExpress.Xpf.Grid.TreeList
{
    public class TreeListSelectionChangedEventArgs : EventArgs
    {
    }
}
