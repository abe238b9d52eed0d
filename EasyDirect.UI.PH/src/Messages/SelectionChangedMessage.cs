/*
 * Carries one selection flag, set only by the constructor since its setter is private.
 */
namespace EasyDirect.UI.PH.Messages
{
    public class SelectionChangedMessage
    {
        public SelectionChangedMessage(bool isSelected)
        {
            IsSelected = isSelected;
        }

        public bool IsSelected { get; private set; }
    }
}
