/*
 * Names two scheduling modes: immediate and hourly.
 */
namespace EasyDirect.Common.Enums
{
    public enum AutoScheduleModes
    {
        Immediate,
        Hourly
    }
}
