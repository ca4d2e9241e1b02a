using System.Globalization;
using System.Threading;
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

        // Under the tr-TR culture of Web.config, Mono's pipeline starts a new session on every request
        // (Turkish dotless i); so the pipeline runs in the invariant culture and the action in tr-TR.
        protected void Application_BeginRequest()
        {
            Context.Items["kultur"] = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        protected void Application_PreRequestHandlerExecute()
        {
            Thread.CurrentThread.CurrentCulture = (CultureInfo)Context.Items["kultur"];
        }
    }
}
