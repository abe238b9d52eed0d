/*
 * Classifies the primary screen as wide once, in the static constructor, on first access.
 */
using System.Windows;

namespace EasyDirect.UI.PH.Utility
{
    public static class ScreenResolution
    {
        private const double NormalScreenRatio = 4.0 / 3.0;

        static ScreenResolution()
        {
            double height = SystemParameters.PrimaryScreenHeight;

            // Only ratios strictly above 4:3 count. 1920/1080 ≈ 1.78 gives true, while 1024/768 =
            // 1.33 and 1280/1024 = 1.25 stay false. Later resolution changes are not picked up.
            if ((SystemParameters.PrimaryScreenWidth / height) > NormalScreenRatio)
            {
                IsWideScreen = true;
            }
        }

        public static bool IsWideScreen { get; private set; }
    }
}
