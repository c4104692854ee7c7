// Stand-in for the friendly-URL routing package: an extensionless URL ("login", "folder/page") is
// served by the .aspx page of the same name; "page.aspx" is served as it is.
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
    public enum RedirectMode { Off }

    public class FriendlyUrlSettings
    {
        public RedirectMode AutoRedirectMode { get; set; }
    }

    public static class RouteCollectionExtensions
    {
        public static void EnableFriendlyUrls(this RouteCollection routes, FriendlyUrlSettings settings)
        {
            routes.Add(new FriendlyUrlRoute());
        }
    }

    /// <summary>la route: corrisponde solo se esiste la pagina, altrimenti la richiesta prosegue com'è</summary>
    internal class FriendlyUrlRoute : RouteBase, IRouteHandler
    {
        public override RouteData GetRouteData(HttpContextBase httpContext)
        {
            HttpRequestBase req = httpContext.Request;
            string percorso = req.AppRelativeCurrentExecutionFilePath.Substring(2).TrimEnd('/');
            RouteData rd = new RouteData(this, this);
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
            return (IHttpHandler)BuildManager.CreateInstanceFromVirtualPath((string)requestContext.RouteData.DataTokens["pagina"], typeof(Page));
        }

        // questa route non genera URL: GetRouteUrl resta alle route con nome
        public override VirtualPathData GetVirtualPath(RequestContext requestContext, RouteValueDictionary values) => null;
    }
}
