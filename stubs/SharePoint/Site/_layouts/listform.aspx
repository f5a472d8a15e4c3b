<%@ Page Language="C#" Inherits="SharePointStandIn.ListFormPage, Microsoft.SharePoint" %>
<!DOCTYPE html>
<%-- Does SharePoint's part: SharePointStandIn.ListFormPage. --%>
<html>
<head><title>List form</title></head>
<body>
    <form runat="server">
        <asp:PlaceHolder ID="FieldControls" runat="server" />
        <p><asp:Button ID="Save" runat="server" Text="Save" OnClick="SaveClick" /></p>
    </form>
</body>
</html>
