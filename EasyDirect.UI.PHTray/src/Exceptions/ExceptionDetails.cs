/*
 * Holds a fault's category and the user-facing text built from it.
 */
using System.Diagnostics.CodeAnalysis;

namespace EasyDirect.UI.PHTray.Exceptions
{
    [ExcludeFromCodeCoverage]
    public class ExceptionDetails
    {
        public EnumExceptionType ExceptionType { get; set; }

        public string Message { get; set; }
    }
}
