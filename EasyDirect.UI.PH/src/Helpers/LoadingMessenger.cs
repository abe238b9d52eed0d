/*
 * Carries a messenger state together with the text to display for it.
 */
using EasyDirect.UI.PH.Enums;

namespace EasyDirect.UI.PH.Helpers
{
    public class LoadingMessenger
    {
        public MessengerStates MessengerEnum { get; set; }

        public string StrToDisplay { get; set; }
    }
}
