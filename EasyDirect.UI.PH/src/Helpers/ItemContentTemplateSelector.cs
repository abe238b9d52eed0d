/*
 * Chooses a resource-defined DataTemplate by item type: AssetViewModel items get
 * InstrumentTemplate and MeasurementViewModel items get MeasurementTemplate, both looked up from
 * the container.
 */
using EasyDirect.UI.PH.ViewModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace EasyDirect.UI.PH.Helpers
{
    [ExcludeFromCodeCoverage]
    public class ItemContentTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate dataTemplate = null;
            // FindResource is located by reflection, so any container type with a public method of
            // that name works; other item types or a missing method return null.
            var mi = container.GetType().GetMethod("FindResource");
            if (mi != null)
            {
                if (item is AssetViewModel)
                {

                    dataTemplate = mi.Invoke(container, new object[] { "InstrumentTemplate" }) as DataTemplate;
                }
                else if (item is MeasurementViewModel)
                {
                    dataTemplate = mi.Invoke(container, new object[] { "MeasurementTemplate" }) as DataTemplate;
                }
            }

            return dataTemplate;
        }
    }
}
