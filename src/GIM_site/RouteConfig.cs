/*
 * Turns on friendly URLs with AutoRedirectMode off, so .aspx addresses are served as requested
 * rather than redirected.
 */
using System.Web.Routing;
using Microsoft.AspNet.FriendlyUrls;

namespace GIM_site
{
    public static class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            var settings = new FriendlyUrlSettings();
            settings.AutoRedirectMode = RedirectMode.Off;
            routes.EnableFriendlyUrls(settings);
        }
    }
}
