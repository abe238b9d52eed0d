/*
 * Mirrors a DevExpress TreeListControl's selected items into an attached property, so a binding
 * can follow the selection. Setting the property on a tree list hooks that control's
 * SelectionChanged event. After that, each selection change writes the control's SelectedItems
 * back into the property. Setting the property on any element that is not a TreeListControl has no
 * effect.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace EasyDirect.UI.PH.Helpers
{
    //Helper Class To Update SelectedTreeItems List Of Data Selected
    [ExcludeFromCodeCoverage]
    public class SelectedItemsHelper : DependencyObject
    {
        public static readonly DependencyProperty SelectedTreeItemsProperty =
            DependencyProperty.RegisterAttached("SelectedTreeItems", typeof(ObservableCollectionCore<object>),
                typeof(SelectedItemsHelper), new PropertyMetadata(null, OnCollectionChanged));

        public ObservableCollectionCore<object> SelectedTreeItems
        {
            get => (ObservableCollectionCore<object>)GetValue(SelectedTreeItemsProperty);
            set => SetValue(SelectedTreeItemsProperty, value);
        }

        /// <summary>
        /// The static accessor pair lets XAML set the property on a tree list.
        /// </summary>
        public static ObservableCollectionCore<object> GetSelectedTreeItems(DependencyObject d)
        {
            return (ObservableCollectionCore<object>)d.GetValue(SelectedTreeItemsProperty);
        }

        public static void SetSelectedTreeItems(DependencyObject d, ObservableCollectionCore<object> value)
        {
            d.SetValue(SelectedTreeItemsProperty, value);
        }

        /// <summary>
        /// Runs on every change of the property's value, including the writes made by
        /// OnSelectionChanged. Removing the handler before adding it keeps exactly one subscription
        /// per control.
        /// </summary>
        private static void OnCollectionChanged(DependencyObject d,DependencyPropertyChangedEventArgs e)
        {
            if (!(d is TreeListControl listBoxControl))
            {
                return;
            }

            //To Prevent Double Subscription On SelectionChanged Event
            listBoxControl.SelectionChanged -= OnSelectionChanged;
            listBoxControl.SelectionChanged += OnSelectionChanged;
        }

        private static void OnSelectionChanged(object sender,TreeListSelectionChangedEventArgs e)
        {
            if (!(sender is DependencyObject obj) || !(sender is TreeListControl listBoxControl))
            {
                return;
            }
            // The value stored is the control's own SelectedItems collection, which replaces
            // whatever collection the binding first supplied.
            obj.SetValue(SelectedTreeItemsProperty, listBoxControl.SelectedItems);
        }
    }
}
