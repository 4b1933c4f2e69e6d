/*
 * Registers one route at startup so a bare request resolves to Shopping's Index action, with the
 * id optional.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace Mvc_Examples
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Shopping", action = "Index", id = UrlParameter.Optional });
        }
    }
}
