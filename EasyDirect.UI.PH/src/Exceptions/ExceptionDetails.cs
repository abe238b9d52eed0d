/*
 * Carries the kind of fault and the user-facing message that ExtractExceptionFromFault builds from
 * it.
 */
using System.Diagnostics.CodeAnalysis;

namespace EasyDirect.UI.PH.Exceptions
{
    [ExcludeFromCodeCoverage]
    public class ExceptionDetails
    {
        public enum EnumExceptionType
        {
            FailureFault,
            FatalFault
        }

        public EnumExceptionType ExceptionType { get; set; }

        public string Message { get; set; }
    }
}
