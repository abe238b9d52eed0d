namespace EasyDirect.Common.Utility
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq.Expressions;
    using EasyDirect.Common.Exceptions;
    using EasyDirect.Common.SanityChecks;

    /// <summary>
    /// Utility helper to assist with Reflection operations
    /// </summary>
    public static class ReflectionHelper
    {
        /// <summary>
        /// Gets the name of the member.
        /// </summary>
        /// <typeparam name="TObject">The type of the object.</typeparam>
        /// <param name="expression">The expression.</param>
        /// <returns>
        /// The member's name. It could be a property name or a method name
        /// </returns>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "We need to have this level of complexity.")]
        public static string GetMemberName<TObject>(Expression<Func<TObject, object>> expression)
        {
            // A null expression raises EasyDirectFatalException rather than ArgumentNullException.
            ContractChecks.Requires<EasyDirectFatalException>(expression != null, "expression is null");

            var memberName = string.Empty;

            // Value-type members such as int properties are wrapped in a Convert node because the
            // lambda returns object, so the member sits in the operand.
            var unaryExpression = expression.Body as UnaryExpression;

            if (unaryExpression != null)
            {
                var memberExpression = unaryExpression.Operand as MemberExpression;

                if (memberExpression != null)
                {
                    memberName = memberExpression.Member.Name;
                }
            }
            else
            {
                var memberExpression = expression.Body as MemberExpression;
                
                if (memberExpression != null)
                {
                    memberName = memberExpression.Member.Name;
                }
            }

            // Returns an empty string when the body is not a member access, for example a method
            // call or constant.
            return memberName;
        }
    }
}
