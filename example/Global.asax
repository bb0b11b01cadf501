<%@ Application Language="C#" %>
<script runat="server">
    // Einrichtung der Website: der SharePoint-Stand-in erhält die Einstellungen aus web.config,
    // das Feature "Dienstfahrten Listen" wird aktiviert, außer FeatureAktivieren ist false.
    void Application_Start(object sender, EventArgs e)
    {
        System.Collections.Specialized.NameValueCollection einstellungen = System.Web.Configuration.WebConfigurationManager.AppSettings;
        Microsoft.SharePoint.SPHost.Configure(einstellungen);
        if (einstellungen["FeatureAktivieren"] != "false")
        {
            Microsoft.SharePoint.SPHost.ActivateFeature(einstellungen["FeaturePfad"]);
        }
    }
</script>
