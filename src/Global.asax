<%@ Application Language="C#" %>
<script runat="server">
    void Application_Start(object sender, EventArgs e)
    {
        GIM_site.RouteConfig.RegisterRoutes(System.Web.Routing.RouteTable.Routes);
    }
</script>
