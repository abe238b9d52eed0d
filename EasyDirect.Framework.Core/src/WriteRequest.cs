/*
 * Pairs a Format string with a ParameterCount and has no behavior.
 */
namespace EasyDirect.Framework.Core
{
    public class WriteRequest
    {
        public string Format { get; set; }
        public int ParameterCount { get; set; }
    }
}
