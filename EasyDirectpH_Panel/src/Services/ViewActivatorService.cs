/*
 * Swaps the wizard's visible page: it empties the document, navigation and page-header regions,
 * then navigates each one again, sending the document region to the given view and the other two
 * to their fixed views.
 */
using System;
using System.Linq;
using Prism.Regions;
using EasyDirectpH_Panel.Infrastructure;
using EasyDirectpH_Panel.Infrastructure.Views;

namespace EasyDirectpH_Panel.Services
{
    public class ViewActivatorService : IViewActivatorService
    {
        private readonly IRegionManager region;

        public ViewActivatorService(IRegionManager region)
        {
            this.region = region;
        }

        public void Activate(Type view)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }
            // Views are copied to an array first because removing from the live collection while
            // enumerating it would break the loop.
            foreach (object documentView in this.region.Regions["DocumentRegion"].Views.ToArray())
            {
                this.region.Regions["DocumentRegion"].Remove(documentView);
            }

            foreach (object navigationView in this.region.Regions["NavigationRegion"].Views.ToArray())
            {
                this.region.Regions["NavigationRegion"].Remove(navigationView);
            }

            foreach (object pageHeaderView in this.region.Regions["PageHeaderRegion"].Views.ToArray())
            {
                this.region.Regions["PageHeaderRegion"].Remove(pageHeaderView);
            }

            // Navigation targets are plain type names, so each view must be registered under its
            // class name.
            this.region.Regions["NavigationRegion"].RequestNavigate(new Uri(typeof(NavigationView).Name, UriKind.Relative));
            this.region.Regions["DocumentRegion"].RequestNavigate(new Uri(view.Name, UriKind.Relative));
            this.region.Regions["PageHeaderRegion"].RequestNavigate(new Uri(typeof(PageHeaderView).Name, UriKind.Relative));
        }
    }
}
