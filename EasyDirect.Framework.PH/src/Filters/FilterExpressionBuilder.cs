/*
 * Turns a sequence of filter parameters into one LINQ expression predicate over
 * PhBaseInstrumentData. Two dictionaries filled in the constructor decide which properties each
 * parameter kind may target and, for enum filters, which enum type that property must hold. The
 * public BuildFilterExpression sends each parameter to a private overload chosen by its runtime
 * type. It then joins the parts with Expression.And over one shared parameter named data. A
 * parameter naming a property that its kind may not use raises a FailureException, so the whole
 * build fails instead of dropping that one filter.
 */
using EasyDirect.Common.SanityChecks;
using EasyDirect.Common.Exceptions;
using EasyDirect.Common.Enums;
using EasyDirect.Common.FailureContracts;
using EasyDirect.PH.BusinessObjects;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace EasyDirect.Framework.PH.Filters
{
    public class FilterExpressionBuilder
    {
        /// <summary>
        /// Keyed by selection type, this lists the property names each parameter kind may filter
        /// on. Every name here also has an entry in fieldObjectTypeMapping, and the enum overload
        /// relies on that.
        /// </summary>
        private readonly Dictionary<ParameterFilterSelectionTypes, List<string>> fieldNameMapping;
        /// <summary>
        /// Maps each allowed property name to the CLR type it holds; only the enum overload reads
        /// it.
        /// </summary>
        private readonly Dictionary<string, Type> fieldObjectTypeMapping;

        public FilterExpressionBuilder()
        {
            this.fieldNameMapping = new Dictionary<ParameterFilterSelectionTypes, List<string>>();
            this.fieldNameMapping.Add(ParameterFilterSelectionTypes.BetweenDateTime, new List<string>() { nameof(PhBaseInstrumentData.MeasurementDateTime) });
            this.fieldNameMapping.Add(ParameterFilterSelectionTypes.EnumFilter, new List<string>() { nameof(PhBaseInstrumentData.MeasurementMode), nameof(PhBaseInstrumentData.MeasurementType) });

            this.fieldObjectTypeMapping = new Dictionary<string, Type>();
            this.fieldObjectTypeMapping.Add(nameof(PhBaseInstrumentData.MeasurementDateTime), typeof(DateTime));
            this.fieldObjectTypeMapping.Add(nameof(PhBaseInstrumentData.MeasurementMode), typeof(MeasurementModes));
            this.fieldObjectTypeMapping.Add(nameof(PhBaseInstrumentData.MeasurementType), typeof(MeasurementTypes));
        }

        /// <summary>
        /// Parameters of any other subclass are skipped. The method returns null, not an
        /// always-true predicate, when the sequence is empty or no parameter matched, so callers
        /// must handle a null result.
        /// </summary>
        public Expression<Func<PhBaseInstrumentData, bool>> BuildFilterExpression(IEnumerable<BaseFilterParameter> filterParameters)
        {
            ContractChecks.Requires<EasyDirectFatalException>(filterParameters != null, "filterParameters is null");

            // All parts share this one ParameterExpression, and the final lambda binds the same
            // instance; a separate parameter per part would leave unbound references in the body.
            ParameterExpression argParam = Expression.Parameter(typeof(PhBaseInstrumentData), "data");
            Expression resultExpression = null;

            foreach (var param in filterParameters)
            {
                if (param is BetweenDateTimeFilterParameter)
                {
                    var expression = this.BuildFilterExpression((BetweenDateTimeFilterParameter)param, argParam);
                    // Expression.And on two bool operands gives a logical AND that evaluates both
                    // sides. For filters A, B and C the body becomes (A And B) And C.
                    resultExpression = (resultExpression is null) ? expression : Expression.And(resultExpression, expression);
                }
                else if (param is EnumFilterParameter)
                {
                    var expression = this.BuildFilterExpression((EnumFilterParameter)param, argParam);
                    resultExpression = (resultExpression is null) ? expression : Expression.And(resultExpression, expression);
                }
            }

            if (resultExpression != null)
            {
                return Expression.Lambda<Func<PhBaseInstrumentData, bool>>(resultExpression, argParam);
            }
            else
            {
                return null;
            }
        }

        private Expression BuildFilterExpression(BetweenDateTimeFilterParameter filterParameter, ParameterExpression argParam)
        {
            // The subclass fixes SelectedSelectionType to BetweenDateTime, so the indexer always
            // finds a key, and only MeasurementDateTime passes the name check.
            if (this.fieldNameMapping[filterParameter.SelectedSelectionType].Contains(filterParameter.FieldName))
            {
                MemberExpression property = Expression.Property(argParam, filterParameter.FieldName);

                DateTime fromDateTime, toDateTime;
                // Without AllowTime the range widens to whole days: a FromDateTime at 14:30
                // becomes 00:00 of that day, and a ToDateTime at 09:15 becomes 00:00 of the
                // following day. Both bounds are then compared with >= and <=.
                if (!filterParameter.AllowTime)
                {
                    fromDateTime = filterParameter.FromDateTime.Date;
                }
                else
                {
                    fromDateTime = filterParameter.FromDateTime;
                }

                ConstantExpression fromDateTimeValue = Expression.Constant(fromDateTime);

                if (!filterParameter.AllowTime)
                {
                    toDateTime = filterParameter.ToDateTime.Date.AddDays(1.0);
                }
                else
                {
                    toDateTime = filterParameter.ToDateTime;
                }

                ConstantExpression toDateTimeValue = Expression.Constant(toDateTime);

                BinaryExpression fromDateTimeExpression = Expression.GreaterThanOrEqual(property, fromDateTimeValue);
                BinaryExpression toDateTimeExpression = Expression.LessThanOrEqual(property, toDateTimeValue);

                return Expression.And(fromDateTimeExpression, toDateTimeExpression);
            }

            throw new FailureException(new ValidationFailure(ValidationFailureType.FilterValidationFailed, string.Empty));
        }

        private Expression BuildFilterExpression(EnumFilterParameter filterParameter, ParameterExpression argParam)
        {
            // The type lookup runs only after the name check passes, so its key is always present.
            // EnumType must be the same Type registered for that property, so a MeasurementModes
            // value aimed at MeasurementType is rejected.
            if (this.fieldNameMapping[filterParameter.SelectedSelectionType].Contains(filterParameter.FieldName)
                && this.fieldObjectTypeMapping[filterParameter.FieldName] == filterParameter.EnumType)
            {
                MemberExpression property = Expression.Property(argParam, filterParameter.FieldName);
                // Expression.Constant(object) takes the runtime type of EnumValue, and
                // Expression.Equal needs that type to match the property type.
                ConstantExpression enumValue = Expression.Constant(filterParameter.EnumValue);

                return Expression.Equal(property, enumValue);
            }

            // Reached when the name is not allowed or the enum type does not match.
            throw new FailureException(new ValidationFailure(ValidationFailureType.FilterValidationFailed, string.Empty));
        }

        /// <summary>
        /// This method can be used to combine a list of lambda expressions with an logic function. 
        /// https://stackoverflow.com/questions/45999725/c-sharp-court-hearings-database-combining-lambda-expressions-in-linq
        /// </summary>
        private LambdaExpression CombinePredicates(IList<LambdaExpression> predicateExpressions, Func<Expression, Expression, BinaryExpression> logicalFunction, Type typeOfBo)
        {
            // Stays null for an empty list. typeOfBo sets the result's delegate type to
            // Func<typeOfBo, bool>, and Expression.Lambda requires that to agree with the first
            // lambda's parameter type.
            LambdaExpression finalLambda = null;

            // only works with one or more expressions in the list.
            if (predicateExpressions.Count > 0)
            {
                var firstLambdaExpression = predicateExpressions[0];
                var exprBody = firstLambdaExpression.Body;

                for (int i = 1; i < predicateExpressions.Count; i++)
                {
                    // Each later predicate is wrapped in an Invoke on the first lambda's
                    // parameters instead of being inlined, so its own parameter is bound to the
                    // same argument. For predicates p0, p1, p2 and function f, the body is
                    // f(f(p0.Body, Invoke(p1, x)), Invoke(p2, x)).
                    exprBody = logicalFunction(exprBody,  Expression.Invoke(predicateExpressions[i], firstLambdaExpression.Parameters));    
                }

                // create a new lambda expression where the body is the resulting invocation expression
                // and the arguments are the first expressions argument
                finalLambda = Expression.Lambda(typeof(Func<,>).MakeGenericType(typeOfBo, typeof(bool)), exprBody, firstLambdaExpression.Parameters);
            }

            return finalLambda;
        }
    }
}
