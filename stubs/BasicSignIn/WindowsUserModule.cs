// Stand-in for the Windows sign-in of the original host (IIS with domain accounts).
// The user name of an HTTP Basic header ("DOMAIN\user", any password) becomes the Windows
// identity of the request; a request without one is answered 401 so the browser asks for it.
// Whether that user may enter is still decided by the site's own code and data.
using System;
using System.Security.Principal;
using System.Text;
using System.Web;

namespace BasicSignIn
{
    public class WindowsUserModule : IHttpModule
    {
        public void Init(HttpApplication app)
        {
            app.AuthenticateRequest += (s, e) =>
            {
                HttpContext ctx = app.Context;
                string header = ctx.Request.Headers["Authorization"] ?? "";
                string user = "";
                if (header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        string pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
                        user = pair.Split(new[] { ':' }, 2)[0];
                    }
                    catch (FormatException) { }
                }
                if (user == "")
                {
                    ctx.Response.StatusCode = 401;
                    ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"Windows\"");
                    app.CompleteRequest();
                    return;
                }
                ctx.User = new GenericPrincipal(new GenericIdentity(user, "Windows"), new string[0]);
            };
        }

        public void Dispose() { }
    }
}
