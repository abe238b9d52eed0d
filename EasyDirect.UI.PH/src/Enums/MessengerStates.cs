/*
 * Two-value busy flag: IsBusy or IsNotBusy, nothing else.
 */
namespace EasyDirect.UI.PH.Enums
{
    public enum MessengerStates
    {
        IsBusy,

        IsNotBusy
    }
}
