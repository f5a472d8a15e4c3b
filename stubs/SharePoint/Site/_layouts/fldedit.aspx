<%@ Page Language="C#" Inherits="SharePointStandIn.FieldSettingsPage, Microsoft.SharePoint" %>
<!DOCTYPE html>
<%-- Does SharePoint's part: SharePointStandIn.FieldSettingsPage. --%>
<html>
<head><title>Field settings</title></head>
<body>
    <form runat="server">
        <p><asp:TextBox ID="FieldTitle" runat="server" /></p>
        <asp:PlaceHolder ID="EditorHolder" runat="server" />
        <p><asp:Button ID="Save" runat="server" Text="Save" OnClick="SaveClick" /></p>
    </form>
</body>
</html>
