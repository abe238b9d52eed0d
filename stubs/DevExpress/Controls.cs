// Stand-in for DevExpress.Xpf.Docking, Editors, Charts, Printing, Bars, RichEdit, XtraRichEdit and
// Drawing.Printing: plain WPF controls with the members the project calls. Charts, print preview
// and rich text draw nothing; a chart exports an empty image of its size.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Docking.Base;

namespace DevExpress.Xpf.Docking
{
    [ContentProperty("Items")]
    public class DockLayoutManager : Control
    {
        public event EventHandler<ShowingDockHintsEventArgs> ShowingDockHints;

        public bool AllowDocumentSelector { get; set; } = true;

        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();

        /// <summary>
        /// Writes nothing, unlike DevExpress, where this saves the dock layout as XML to the path,
        /// so no file is created here.
        /// </summary>
        public void SaveLayoutToXml(string path)
        {
        }

        /// <summary>
        /// Ignores the file, so no saved layout is applied, while DevExpress restores the dock
        /// layout from it.
        /// </summary>
        public void RestoreLayoutFromXml(string path)
        {
        }
    }

    [ContentProperty("Items")]
    public class LayoutGroup : FrameworkContentElement
    {
        public Orientation Orientation { get; set; }

        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();
    }

    [ContentProperty("Content")]
    public class LayoutPanel : FrameworkContentElement
    {
        public object Content { get; set; }
    }
}

namespace DevExpress.Xpf.Docking.Base
{
    public enum DockHint
    {
        DockPanels
    }

    public class ShowingDockHintsEventArgs : EventArgs
    {
        /// <summary>
        /// Ignores the hint, so nothing is disabled, while DevExpress suppresses that kind of dock
        /// hint.
        /// </summary>
        public void Disable(DockHint hint)
        {
        }
    }
}

namespace DevExpress.Xpf.Editors
{
    public enum MaskType
    {
        None,
        RegEx
    }

    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object newValue)
        {
            this.NewValue = newValue;
        }

        public object NewValue { get; }
    }

    /// <summary>Text box whose EditValue is its text.</summary>
    public class TextEdit : TextBox
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(TextEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged));

        public event EventHandler<EditValueChangedEventArgs> EditValueChanged;

        public TextEdit()
        {
            this.TextChanged += (sender, args) => this.EditValue = this.Text;
        }

        public object EditValue
        {
            get { return this.GetValue(EditValueProperty); }
            set { this.SetValue(EditValueProperty, value); }
        }

        /// <summary>
        /// MaskType and Mask are only stored and the stub applies no mask, while a DevExpress
        /// TextEdit restricts and formats input by them.
        /// </summary>
        public MaskType MaskType { get; set; }

        public string Mask { get; set; }

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (TextEdit)d;
            var text = e.NewValue?.ToString() ?? string.Empty;
            if (edit.Text != text)
            {
                edit.Text = text;
            }

            edit.EditValueChanged?.Invoke(edit, new EditValueChangedEventArgs(e.NewValue));
        }
    }
}

namespace DevExpress.Xpf.Editors.Settings
{
    public abstract class BaseEditSettings : DependencyObject
    {
    }

    public class TextEditSettings : BaseEditSettings
    {
        public Editors.MaskType MaskType { get; set; }

        public string Mask { get; set; }

        public string HighlightedText { get; set; }

        public FilterCondition HighlightedTextCriteria { get; set; }
    }
}

namespace DevExpress.Xpf.Editors.Native
{
    using DevExpress.Xpf.Editors.Settings;

    public static class LookUpEditHelper
    {
        public static void SetHighlightedText(BaseEditSettings settings, string text, FilterCondition condition)
        {
            if (settings is TextEditSettings textSettings)
            {
                textSettings.HighlightedText = text;
                textSettings.HighlightedTextCriteria = condition;
            }
        }
    }
}

namespace DevExpress.Xpf.Charts
{
    [ContentProperty("Diagram")]
    public class ChartControl : Control
    {
        public Diagram Diagram { get; set; }

        public ObservableCollection<Title> Titles { get; } = new ObservableCollection<Title>();

        /// <summary>Redraws the chart from its data (the stand-in draws nothing).</summary>
        public void UpdateData()
        {
            // Only asks WPF to redraw the control, while DevExpress also reloads the points from
            // the series' data sources.
            this.InvalidateVisual();
        }

        /// <summary>Writes the control as drawn (the stand-in draws nothing) as a PNG file.</summary>
        public void ExportToImage(string filePath)
        {
            using (var stream = File.Create(filePath))
            {
                this.ExportToImage(stream);
            }
        }

        public void ExportToImage(Stream stream)
        {
            int width = Math.Max(1, (int)this.ActualWidth);
            int height = Math.Max(1, (int)this.ActualHeight);
            var bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(this);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);
        }
    }

    public abstract class Diagram : FrameworkContentElement
    {
    }

    [ContentProperty("Series")]
    public class XYDiagram2D : Diagram
    {
        /// <summary>
        /// Both navigation flags are only stored and wire up no zooming or scrolling, while in
        /// DevExpress setting them lets the user navigate that axis.
        /// </summary>
        public static readonly DependencyProperty EnableAxisXNavigationProperty = DependencyProperty.Register(
            "EnableAxisXNavigation", typeof(bool), typeof(XYDiagram2D));

        public static readonly DependencyProperty EnableAxisYNavigationProperty = DependencyProperty.Register(
            "EnableAxisYNavigation", typeof(bool), typeof(XYDiagram2D));

        public AxisY2D AxisY { get; set; }

        public ObservableCollection<Series> Series { get; } = new ObservableCollection<Series>();

        /// <summary>Whether the user may zoom and scroll the X axis.</summary>
        public bool EnableAxisXNavigation
        {
            get { return (bool)this.GetValue(EnableAxisXNavigationProperty); }
            set { this.SetValue(EnableAxisXNavigationProperty, value); }
        }

        /// <summary>Whether the user may zoom and scroll the Y axis.</summary>
        public bool EnableAxisYNavigation
        {
            get { return (bool)this.GetValue(EnableAxisYNavigationProperty); }
            set { this.SetValue(EnableAxisYNavigationProperty, value); }
        }
    }

    public class AxisY2D : FrameworkContentElement
    {
        public AxisTitle Title { get; set; }

        public Range WholeRange { get; set; }

        public ObservableCollection<Strip> Strips { get; } = new ObservableCollection<Strip>();

        public ObservableCollection<ConstantLine> ConstantLinesInFront { get; } = new ObservableCollection<ConstantLine>();
    }

    /// <summary>Part of a chart that can be hidden.</summary>
    public abstract class ChartElement : FrameworkContentElement
    {
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register(
            "Visible", typeof(bool), typeof(ChartElement), new PropertyMetadata(true));

        public bool Visible
        {
            get { return (bool)this.GetValue(VisibleProperty); }
            set { this.SetValue(VisibleProperty, value); }
        }
    }

    /// <summary>Text shown by a chart title or an axis title.</summary>
    public abstract class TitleBase : FrameworkContentElement
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            "Content", typeof(object), typeof(TitleBase));

        public object Content
        {
            get { return this.GetValue(ContentProperty); }
            set { this.SetValue(ContentProperty, value); }
        }
    }

    public class Title : TitleBase
    {
    }

    public class AxisTitle : TitleBase
    {
    }

    /// <summary>Band of an axis between two values, filled with a brush.</summary>
    public class Strip : ChartElement
    {
        public static readonly DependencyProperty MinLimitProperty = DependencyProperty.Register(
            "MinLimit", typeof(object), typeof(Strip));

        public static readonly DependencyProperty MaxLimitProperty = DependencyProperty.Register(
            "MaxLimit", typeof(object), typeof(Strip));

        public static readonly DependencyProperty BrushProperty = DependencyProperty.Register(
            "Brush", typeof(Brush), typeof(Strip));

        public object MinLimit
        {
            get { return this.GetValue(MinLimitProperty); }
            set { this.SetValue(MinLimitProperty, value); }
        }

        public object MaxLimit
        {
            get { return this.GetValue(MaxLimitProperty); }
            set { this.SetValue(MaxLimitProperty, value); }
        }

        public Brush Brush
        {
            get { return (Brush)this.GetValue(BrushProperty); }
            set { this.SetValue(BrushProperty, value); }
        }
    }

    public class Range : FrameworkContentElement
    {
        public static readonly DependencyProperty MinValueProperty = DependencyProperty.Register(
            "MinValue", typeof(object), typeof(Range));

        public static readonly DependencyProperty MaxValueProperty = DependencyProperty.Register(
            "MaxValue", typeof(object), typeof(Range));

        public object MinValue
        {
            get { return this.GetValue(MinValueProperty); }
            set { this.SetValue(MinValueProperty, value); }
        }

        public object MaxValue
        {
            get { return this.GetValue(MaxValueProperty); }
            set { this.SetValue(MaxValueProperty, value); }
        }
    }

    public class ConstantLine : ChartElement
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(object), typeof(ConstantLine));

        public object Value
        {
            get { return this.GetValue(ValueProperty); }
            set { this.SetValue(ValueProperty, value); }
        }
    }

    public abstract class Series : ChartElement
    {
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            "DataSource", typeof(object), typeof(Series));

        public static readonly DependencyProperty ValueDataMemberProperty = DependencyProperty.Register(
            "ValueDataMember", typeof(string), typeof(Series));

        public object DataSource
        {
            get { return this.GetValue(DataSourceProperty); }
            set { this.SetValue(DataSourceProperty, value); }
        }

        public string ArgumentDataMember { get; set; }

        public string ValueDataMember
        {
            get { return (string)this.GetValue(ValueDataMemberProperty); }
            set { this.SetValue(ValueDataMemberProperty, value); }
        }

        /// <summary>Member of each data item that gives its point's colour.</summary>
        public string ColorDataMember { get; set; }
    }

    public class LineSeries2D : Series
    {
    }

    public class BarSideBySideSeries2D : Series
    {
    }

    public class CustomLegendItem
    {
        public Brush MarkerBrush { get; set; }

        public string Text { get; set; }
    }

    public class SeriesPoint
    {
        public object Tag { get; set; }
    }

    public class ToolTipPresentationData
    {
        public object ChartElement { get; set; }
    }
}

namespace DevExpress.Drawing.Printing
{
    public enum DXPaperKind
    {
        A4
    }
}

namespace DevExpress.Xpf.Printing
{
    using DevExpress.Drawing.Printing;
    using DevExpress.Xpf.Grid;

    public class PageMargins
    {
        public int Left { get; set; }

        public int Right { get; set; }

        public int Top { get; set; }

        public int Bottom { get; set; }
    }

    /// <summary>Print document built from a grid view; the stand-in builds an empty document.</summary>
    public class PrintableControlLink
    {
        public PrintableControlLink(DataViewBase view)
        {
            this.View = view;
        }

        public DataViewBase View { get; }

        public bool Landscape { get; set; }

        public PageMargins Margins { get; } = new PageMargins();

        public DXPaperKind PaperKind { get; set; }

        public object PageHeaderData { get; set; }

        public object PageFooterData { get; set; }

        public DataTemplate PageHeaderTemplate { get; set; }

        public DataTemplate PageFooterTemplate { get; set; }

        public void CreateDocument()
        {
        }

        public void CreateDocument(bool buildPagesInBackground)
        {
        }
    }

    public class DocumentPreviewControl : Control
    {
        public object DocumentSource { get; set; }
    }
}

namespace DevExpress.Xpf.Bars
{
    public class ToolBarControl : Control
    {
        /// <summary>
        /// These flags are only stored and change nothing on screen, while in DevExpress they
        /// switch the customization menus, collapsing and the drag widget on or off.
        /// </summary>
        public bool AllowCustomizationMenu { get; set; }

        public bool AllowQuickCustomization { get; set; }

        public bool AllowCollapse { get; set; }

        public bool ShowDragWidget { get; set; }
    }
}

namespace DevExpress.XtraRichEdit
{
    public enum DocumentFormat
    {
        Rtf
    }
}

namespace DevExpress.Xpf.RichEdit
{
    using DevExpress.XtraRichEdit;

    /// <summary>Shows a document's text in a plain text box.</summary>
    public class RichEditControl : TextBox
    {
        /// <summary>
        /// The format argument is ignored and the file's raw text, RTF markup included, fills the
        /// box, while DevExpress parses the RTF and shows formatted text.
        /// </summary>
        public void LoadDocument(string fileName, DocumentFormat format)
        {
            this.Text = File.ReadAllText(fileName);
        }
    }
}
