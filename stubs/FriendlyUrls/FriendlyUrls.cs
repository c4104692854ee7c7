// Stand-in for the friendly-URL routing package: an extensionless URL ("login", "folder/page") is
// served by the .aspx page of the same name; with a redirect mode, "page.aspx" is sent to "page".
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Compilation;
using System.Web.Hosting;
using System.Web.Routing;
using System.Web.UI;

namespace Microsoft.AspNet.FriendlyUrls
{
    public enum RedirectMode { Off, Permanent, Temporary }

    public class FriendlyUrlSettings
    {
        public RedirectMode AutoRedirectMode { get; set; } = RedirectMode.Permanent;
    }

    public static class RouteCollectionExtensions
    {
        public static void EnableFriendlyUrls(this RouteCollection routes, FriendlyUrlSettings settings)
        {
            // per rinviare "pagina.aspx" la route deve vedere anche le richieste di file esistenti
            if (settings.AutoRedirectMode != RedirectMode.Off)
                routes.RouteExistingFiles = true;
            routes.Add(new FriendlyUrlRoute(settings));
        }
    }

    /// <summary>la route: corrisponde solo se esiste la pagina, altrimenti la richiesta prosegue com'è</summary>
    internal class FriendlyUrlRoute : RouteBase, IRouteHandler
    {
        private readonly FriendlyUrlSettings _settings;

        public FriendlyUrlRoute(FriendlyUrlSettings settings) { _settings = settings; }

        public override RouteData GetRouteData(HttpContextBase httpContext)
        {
            HttpRequestBase req = httpContext.Request;
            string percorso = req.AppRelativeCurrentExecutionFilePath.Substring(2).TrimEnd('/');
            RouteData rd = new RouteData(this, this);
            if (percorso.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase))
            {
                // "pagina.aspx" -> "pagina", solo per i GET e solo se lo chiedono le impostazioni
                string senza = percorso.Substring(0, percorso.Length - 5);
                if (_settings.AutoRedirectMode == RedirectMode.Off || req.HttpMethod != "GET" || trovaPagina(senza) == null)
                    return null;
                rd.DataTokens["rinvio"] = VirtualPathUtility.ToAbsolute("~/" + senza) + req.Url.Query;
                return rd;
            }
            if (Path.HasExtension(percorso))
                return null;
            string pagina = trovaPagina(percorso.Length == 0 ? "Default" : percorso);
            if (pagina == null)
                return null;
            rd.DataTokens["pagina"] = pagina;
            return rd;
        }

        /// <summary>percorso virtuale di ~/percorso.aspx; il nome del file anche con maiuscole diverse (Linux)</summary>
        private static string trovaPagina(string percorso)
        {
            VirtualPathProvider vpp = HostingEnvironment.VirtualPathProvider;
            string vpath = "~/" + percorso + ".aspx";
            if (vpp.FileExists(vpath))
                return vpath;
            string cartella = VirtualPathUtility.GetDirectory(vpath);
            if (!vpp.DirectoryExists(cartella))
                return null;
            string nome = VirtualPathUtility.GetFileName(vpath);
            VirtualFile file = vpp.GetDirectory(cartella).Files.Cast<VirtualFile>()
                .FirstOrDefault(f => string.Equals(f.Name, nome, StringComparison.OrdinalIgnoreCase));
            return file?.VirtualPath;
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            string rinvio = (string)requestContext.RouteData.DataTokens["rinvio"];
            if (rinvio != null)
                return new Rinvio(rinvio, _settings.AutoRedirectMode == RedirectMode.Permanent);
            return (IHttpHandler)BuildManager.CreateInstanceFromVirtualPath((string)requestContext.RouteData.DataTokens["pagina"], typeof(Page));
        }

        // questa route non genera URL: GetRouteUrl resta alle route con nome
        public override VirtualPathData GetVirtualPath(RequestContext requestContext, RouteValueDictionary values) => null;
    }

    /// <summary>rinvio (301 o 302) alla forma senza estensione</summary>
    internal class Rinvio : IHttpHandler
    {
        private readonly string _url;
        private readonly bool _permanente;

        public Rinvio(string url, bool permanente) { _url = url; _permanente = permanente; }

        public bool IsReusable => false;

        public void ProcessRequest(HttpContext context)
        {
            if (_permanente)
                context.Response.RedirectPermanent(_url, false);
            else
                context.Response.Redirect(_url, false);
        }
    }
}
