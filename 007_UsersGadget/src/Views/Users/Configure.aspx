<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<UsersGadget.Models.Settings>" %>
<h3><%: GadgetResources.SettingsHeading %></h3>
<% using (Html.BeginForm("StoreConfiguration", "Users", new { gadgetId = Model.GadgetId })) { %>
    <p><%: GadgetResources.SettingsHeight %> <%= Html.TextBoxFor(m => m.Height) %></p>
    <p><%: GadgetResources.SettingsRolesToShow %> <%= Html.DropDownListFor(m => m.RoleToShow, new SelectList(System.Web.Security.Roles.GetAllRoles(), Model.RoleToShow)) %></p>
    <p><%= Html.CheckBoxFor(m => m.ShowUserInformation) %> <%: GadgetResources.SettingsShowUserInformation %></p>
    <p><%= Html.CheckBoxFor(m => m.ShowSubscriberInformation) %> <%: GadgetResources.SettingsShowSubscriberInformation %></p>
    <input type="submit" />
<% } %>
