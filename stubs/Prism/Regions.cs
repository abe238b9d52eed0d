// Stand-in for Prism.Regions (Prism.Wpf): named regions holding views, navigation by registered view name, and
// the RegionName attached property that turns a ContentControl of the shell into a region showing its active view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Prism.Regions
{
    public interface IViewsCollection : IEnumerable<object>
    {
    }

    public interface IRegion
    {
        string Name { get; }

        IViewsCollection Views { get; }

        void Remove(object view);

        void RequestNavigate(Uri target);
    }

    public interface IRegionCollection : IEnumerable<IRegion>
    {
        IRegion this[string regionName] { get; }

        void Add(IRegion region);
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }
    }

    internal sealed class ViewsCollection : IViewsCollection
    {
        private readonly List<object> items;

        public ViewsCollection(List<object> items) { this.items = items; }

        public IEnumerator<object> GetEnumerator() => items.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A region: its views, the active one, and navigation that creates views by name.</summary>
    public class Region : IRegion
    {
        private readonly List<object> views = new List<object>();
        private readonly List<object> activeViews = new List<object>();
        private readonly Func<string, object> viewFactory;

        public Region(string name, Func<string, object> viewFactory)
        {
            Name = name;
            this.viewFactory = viewFactory;
        }

        /// <summary>Raised when the active view changes (the shell's adapter shows it).</summary>
        public event EventHandler ActiveViewChanged;

        public string Name { get; }

        public IViewsCollection Views => new ViewsCollection(views);

        public IViewsCollection ActiveViews => new ViewsCollection(activeViews);

        public void Add(object view)
        {
            if (view == null) throw new ArgumentNullException(nameof(view));
            if (!views.Contains(view)) views.Add(view);
        }

        public void Remove(object view)
        {
            views.Remove(view);
            if (activeViews.Remove(view)) ActiveViewChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Activate(object view)
        {
            if (!views.Contains(view)) throw new ArgumentException("The view is not in region " + Name, nameof(view));
            activeViews.Clear();
            activeViews.Add(view);
            ActiveViewChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Creates the view registered under the target's name, adds and activates it.</summary>
        public void RequestNavigate(Uri target)
        {
            var view = viewFactory(target.OriginalString);
            Add(view);
            Activate(view);
        }
    }

    internal sealed class RegionCollection : IRegionCollection
    {
        private readonly Dictionary<string, IRegion> regions = new Dictionary<string, IRegion>();

        public IRegion this[string regionName] =>
            regions.TryGetValue(regionName, out var region) ? region : throw new KeyNotFoundException("No region named " + regionName);

        public void Add(IRegion region) => regions[region.Name] = region;

        public IEnumerator<IRegion> GetEnumerator() => regions.Values.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>The regions of the application; shell controls join through the RegionName attached property.</summary>
    public class RegionManager : IRegionManager
    {
        private static RegionManager current;

        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        public RegionManager()
        {
            current = this;
        }

        public IRegionCollection Regions { get; } = new RegionCollection();

        /// <summary>Creates a view by its navigation name (set by the application to the container's lookup).</summary>
        public Func<string, object> ViewFactory { get; set; }

        public static string GetRegionName(DependencyObject element) => (string)element.GetValue(RegionNameProperty);

        public static void SetRegionName(DependencyObject element, string value) => element.SetValue(RegionNameProperty, value);

        private static void OnRegionNameChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            var manager = current ?? throw new InvalidOperationException("No region manager exists yet.");
            var region = new Region((string)e.NewValue, name => manager.ViewFactory(name));
            ContentControlAdapter.Attach(element, region);
            manager.Regions.Add(region);
        }
    }

    /// <summary>Shows a region's active view as the content of its ContentControl.</summary>
    internal static class ContentControlAdapter
    {
        public static void Attach(DependencyObject element, Region region)
        {
            var control = element as System.Windows.Controls.ContentControl
                          ?? throw new InvalidOperationException("Region " + region.Name + " needs a ContentControl");
            region.ActiveViewChanged += (s, e) => control.Content = region.ActiveViews.FirstOrDefault();
        }
    }
}
