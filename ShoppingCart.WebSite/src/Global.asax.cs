/*
 * HttpApplication subclass whose application and session event handlers are all empty, so no
 * application-level logic runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;

namespace ShoppingCart.WebSite
{
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// With this handler empty, unhandled errors fall through to ASP.NET's default error
        /// handling.
        /// </summary>
        protected void Application_Error(object sender, EventArgs e)
        {

        }

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {

        }
    }
}
