/*
 * Checks how the site treats the Windows user that Site sends as a Basic header. With no user it
 * asks for credentials. A known user lands on the menu, and an unknown one on the unauthorized
 * page. A page requested directly is served after sign-in in place of the menu.
 */
using Xunit;

namespace GIM.Tests
{
    public class SignInTests
    {
        [Fact]
        public void NoUser_IsAskedForOne()
        {
            // A null user sends no Authorization header at all.
            var site = new Site(null);
            site.Get("");
            Assert.Equal(401, (int)site.Response.StatusCode);
            Assert.Contains("Basic", site.Response.Headers.WwwAuthenticate.ToString());
        }

        [Fact]
        public void KnownUser_ReachesMenu()
        {
            var site = new Site("GIM\\admin");
            string html = site.Get("");
            // The root redirects a known user to /menu.
            Assert.EndsWith("/menu", site.Url.AbsolutePath);
            Assert.Contains("Rossi Mario", html);                // top menu: user name
            Assert.Matches("id=\"[^\"]*tvMenuSx[^>]*href=\"impianti.aspx\"", html);  // side menu from the site map
            Assert.DoesNotMatch(">(tit|menu)[A-Z]", html);        // its entries in words, not lemmas
            Assert.Contains("Copyright", html);                  // bottom bar
        }

        [Fact]
        public void UnknownUser_ReachesUnauthorized()
        {
            var site = new Site("GIM\\sconosciuto");
            string html = site.Get("");
            // The unknown user is named on the page and offered the auto-enroll link.
            Assert.EndsWith("/unauthorized", site.Url.AbsolutePath);
            Assert.Contains("GIM\\sconosciuto", html);
            Assert.Contains("autoEnroll.aspx", html);
        }

        [Fact]
        public void PageOpenedBeforeSignIn_IsReachedAfterIt()
        {
            var site = new Site("GIM\\utente");
            string html = site.Get("help.aspx");
            // The requested page is kept through sign-in, not replaced by the menu.
            Assert.EndsWith("/help.aspx", site.Url.AbsolutePath);
            Assert.Contains("help/it/index.html", html);
            // a plain page too (not a UserPage)
            site = new Site("GIM\\utente");
            site.Get("report_impianti.aspx");
            Assert.EndsWith("/report_impianti.aspx", site.Url.AbsolutePath);
            Assert.Contains("Elenco impianti e macchine", site.Html);
        }
    }
}
