using System.Web.Mvc;
using System.Web.Routing;

namespace GarsonWebYeni
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            RouteTable.Routes.IgnoreRoute("{resource}.axd/{*pathInfo}");
            // Api/* is the MVC ApiController (no Web API route)
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Login", action = "Index", id = UrlParameter.Optional });
        }
    }
}
