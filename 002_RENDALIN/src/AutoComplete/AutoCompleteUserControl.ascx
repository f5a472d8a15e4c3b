<%@ Control Language="C#" AutoEventWireup="true" Inherits="RENDALIN.AutoComplete.AutoCompleteUserControl" %>
<asp:TextBox ID="AutoCompleteTextBox" runat="server" />
