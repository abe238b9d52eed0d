/*
 * String constants naming the navigation, document and page header regions, so every user of a
 * region key spells it the same way.
 */
namespace EasyDirectpH_Panel.Data
{
    public static class CommonRegionNames
    {
        public const string NavigationRegion = "NavigationRegion";
        public const string DocumentRegion = "DocumentRegion";
        public const string PageHeaderRegion = "PageHeaderRegion";
    }
}
