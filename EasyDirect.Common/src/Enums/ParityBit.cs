/*
 * Lists the five parity options, from None to Space.
 */
namespace EasyDirect.Common.Enums
{
    public enum ParityBit
    {
        None,
        Odd,
        Even,
        Mark,
        Space
    }
}
