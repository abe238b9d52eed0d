/*
 * Narrows the grid to rows where any column contains the search text, by replacing the base search
 * control's filter with criteria built from the current columns.
 */
using System.Diagnostics.CodeAnalysis;

using DevExpress.Data.Filtering;
using DevExpress.Xpf.Grid;

namespace EasyDirect.UI.PH.Controls
{
    /// <summary>
    /// Class that inherits the GridSearchControl.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class EasyDirectpHGridSearchControl : GridSearchControl
    {
        /// <summary>
        /// Used to update the filter samples in search string.
        /// </summary>
        protected override void UpdateFilterCriteria()
        {
            // No text or no column source means no search, so the filter is cleared and nothing is
            // built.
            if (string.IsNullOrEmpty(SearchText) || ColumnProvider == null)
            {
                if (FilterCriteria != null)
                {
                    FilterCriteria = null;
                }

                return;
            }

            CriteriaOperator criteria = null;
            foreach (TreeListColumn column in ((GridControlColumnProviderBase)ColumnProvider).Columns)
            {
                var operand = new OperandProperty("DxFts_" + column.FieldName);
                var filter = new FunctionOperator(FunctionOperatorType.Contains, operand, new OperandValue(SearchText));
                // Each column's Contains test is joined by OR, so columns Name and Value with text
                // 7 give Contains(DxFts_Name, 7) OR Contains(DxFts_Value, 7).
                criteria |= filter;
            }

            // With no columns, criteria is still null here, and the filter is cleared.
            FilterCriteria = criteria;
        }
    }
}
