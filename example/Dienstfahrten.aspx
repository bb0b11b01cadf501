<%@ Page Language="C#" %>
<script runat="server">
    // Beherbergt das Webpart wie eine SharePoint-Seite. Monos WebPart kann sich nicht selbst
    // rendern, darum rendert die Seite seine Kindsteuerelemente.
    protected void Page_Init(object sender, EventArgs e)
    {
        Control part = new global::Dienstfahrten.Dienstfahrten.Dienstfahrten { ID = "Webpart" };
        WebpartZone.Controls.Add(part);
        WebpartZone.SetRenderMethodDelegate((w, c) => { foreach (Control kind in part.Controls) kind.RenderControl(w); });
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Dienstfahrten</title></head>
<body>
    <form id="Formular" runat="server">
        <asp:PlaceHolder ID="WebpartZone" runat="server" />
    </form>
</body>
</html>
