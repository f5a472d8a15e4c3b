<%@ Control Language="C#" Inherits="DranoNia.AutocompleteTextField.AutocompleteEditor, DranoNia.AutocompleteTextField" %>
<table>
    <tr><td>List</td><td><asp:DropDownList ID="ListDropDownList" runat="server" /></td></tr>
    <tr><td>Interval (ms)</td><td><asp:TextBox ID="ListIntervalTextBox" runat="server" /></td></tr>
    <tr><td>Items to display</td><td><asp:TextBox ID="ItemsToDisplayTextBox" runat="server" /></td></tr>
    <tr><td>Minimum prefix length</td><td><asp:TextBox ID="MinimumPrefixLengthTextBox" runat="server" /></td></tr>
    <tr><td>Enable animations</td><td><asp:CheckBox ID="EnableAnimationsCheckBox" runat="server" /></td></tr>
    <tr><td>Delimiter characters</td><td><asp:TextBox ID="DelimiterCharactersTextBox" runat="server" /></td></tr>
</table>
