<%@ Control Language="C#" AutoEventWireup="true" Inherits="RENDALIN.CAMLSearcher.CAMLSearcherUserControl" %>
<asp:TextBox ID="CamlQueryTextBox" runat="server" TextMode="MultiLine" />
<asp:Button ID="SearchButton" runat="server" Text="Search" />
