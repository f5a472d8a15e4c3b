<%@ Control Language="C#" Inherits="DranoNia.AutocompleteTextField.AutocompleteEditor, DranoNia.AutocompleteTextField" %>
<p>List: <asp:DropDownList ID="ListDropDownList" runat="server" /></p>
<p>Interval (ms): <asp:TextBox ID="ListIntervalTextBox" runat="server" /></p>
<p>Items to display: <asp:TextBox ID="ItemsToDisplayTextBox" runat="server" /></p>
<p>Minimum prefix length: <asp:TextBox ID="MinimumPrefixLengthTextBox" runat="server" /></p>
<p>Enable animations: <asp:CheckBox ID="EnableAnimationsCheckBox" runat="server" /></p>
<p>Delimiter characters: <asp:TextBox ID="DelimiterCharactersTextBox" runat="server" /></p>
