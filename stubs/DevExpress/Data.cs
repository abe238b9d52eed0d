// Stand-in for DevExpress.Data (real-time source, sort order) and DevExpress.Data.Filtering
// (filter criteria): plain classes with the members the project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace DevExpress.Data
{
    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }

    /// <summary>Feeds a list to a grid; the stand-in hands the list's rows on as proxies.</summary>
    public class RealTimeSource : IListSource, IDisposable
    {
        public object DataSource { get; set; }

        public bool ContainsListCollection => false;

        /// <summary>
        /// Builds a new snapshot of proxies on each call and follows no later change of the list,
        /// while DevExpress RealTimeSource tracks changes and pushes them to the grid.
        /// </summary>
        public IList GetList()
        {
            var rows = new List<RealTimeProxyForObject>();
            if (this.DataSource is IEnumerable items)
            {
                foreach (var item in items)
                {
                    rows.Add(new RealTimeProxyForObject(item));
                }
            }

            return rows;
        }

        public void Dispose()
        {
            this.DataSource = null;
        }
    }

    /// <summary>A row of a RealTimeSource: the property values of one object.</summary>
    public class RealTimeProxyForObject
    {
        public RealTimeProxyForObject(object content)
        {
            this.Content = content == null
                ? new KeyValuePair<RealTimePropertyDescriptor, object>[0]
                : TypeDescriptor.GetProperties(content).Cast<PropertyDescriptor>()
                    .Select(p => new KeyValuePair<RealTimePropertyDescriptor, object>(new RealTimePropertyDescriptor(p.Name), p.GetValue(content)))
                    .ToArray();
        }

        public IEnumerable<KeyValuePair<RealTimePropertyDescriptor, object>> Content { get; }
    }

    public class RealTimePropertyDescriptor
    {
        public RealTimePropertyDescriptor(string name)
        {
            this.Name = name;
        }

        public string Name { get; }
    }
}

namespace DevExpress.Data.Filtering
{
    public enum FunctionOperatorType
    {
        Contains
    }

    public enum FilterCondition
    {
        Contains
    }

    /// <summary>A filter expression; joined with | into a GroupOperator of alternatives.</summary>
    public abstract class CriteriaOperator
    {
        public static CriteriaOperator operator |(CriteriaOperator left, CriteriaOperator right)
        {
            if (ReferenceEquals(left, null))
            {
                return right;
            }

            if (ReferenceEquals(right, null))
            {
                return left;
            }

            return new GroupOperator(left, right);
        }
    }

    public class GroupOperator : CriteriaOperator
    {
        /// <summary>
        /// Operands here are always joined by Or, as ToString shows, while a DevExpress
        /// GroupOperator built from operands alone groups them with And.
        /// </summary>
        public GroupOperator(params CriteriaOperator[] operands)
        {
            this.Operands = operands;
        }

        public CriteriaOperator[] Operands { get; }

        public override string ToString()
        {
            return string.Join(" Or ", this.Operands.Select(o => o.ToString()));
        }
    }

    public class FunctionOperator : CriteriaOperator
    {
        public FunctionOperator(FunctionOperatorType operatorType, params CriteriaOperator[] operands)
        {
            this.OperatorType = operatorType;
            this.Operands = operands;
        }

        public FunctionOperatorType OperatorType { get; }

        public CriteriaOperator[] Operands { get; }

        public override string ToString()
        {
            return this.OperatorType + "(" + string.Join(", ", this.Operands.Select(o => o.ToString())) + ")";
        }
    }

    public class OperandProperty : CriteriaOperator
    {
        public OperandProperty(string propertyName)
        {
            this.PropertyName = propertyName;
        }

        public string PropertyName { get; }

        public override string ToString()
        {
            return "[" + this.PropertyName + "]";
        }
    }

    public class OperandValue : CriteriaOperator
    {
        public OperandValue(object value)
        {
            this.Value = value;
        }

        public object Value { get; }

        public override string ToString()
        {
            return "'" + this.Value + "'";
        }
    }
}

namespace DevExpress.Data.Extensions
{
    using System;
    using System.Collections.Generic;

    /// <summary>List helpers of the suite (stand-in).</summary>
    public static class ListExtensions
    {
        /// <summary>Index of the first item that matches, or -1.</summary>
        public static int FindIndex<T>(this IList<T> list, Predicate<T> match)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (match(list[i]))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
