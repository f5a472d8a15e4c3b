<%@ Page Language="C#" Inherits="System.Web.Mvc.ViewPage<UsersGadget.Models.UsersHistoryModel>" %>
<div style="height: <%= Model.Height %>px; overflow: auto">
    <table>
        <tr>
            <th></th>
            <% if (Model.ShowUserInformation) { %><th><%: GadgetResources.TotalNumberOfUsers %></th><% } %>
            <% if (Model.ShowSubscriberInformation) { %><th><%: GadgetResources.TotalNumberOfSubscribers %></th><% } %>
            <th><%: Model.RoleToShow %></th>
        </tr>
        <% foreach (var point in Model.UsersHistory.OrderBy(p => p.Date)) { %>
        <tr class="point">
            <td><%: point.Date %></td>
            <% if (Model.ShowUserInformation) { %><td class="users"><%: point.Count %></td><% } %>
            <% if (Model.ShowSubscriberInformation) { %><td class="subscribers"><%: point.SubscriberCount %></td><% } %>
            <td class="role"><%: point.Roles.Where(r => r.Name == Model.RoleToShow).Sum(r => r.Count) %></td>
        </tr>
        <% } %>
    </table>
    <% var last = Model.UsersHistory.OrderBy(p => p.Date).LastOrDefault(); %>
    <% if (last != null) { %>
    <p><%: GadgetResources.LastUpdate %> <%: last.Date %></p>
    <% if (Model.ShowUserInformation) { %><p><%: GadgetResources.TotalNumberOfUsers %>: <%: last.Count %></p><% } %>
    <% if (Model.ShowSubscriberInformation) { %><p><%: GadgetResources.TotalNumberOfSubscribers %>: <%: last.SubscriberCount %></p><% } %>
    <% } %>
</div>
<h3><%: GadgetResources.GenerateDataHeading %></h3>
<p><%: GadgetResources.GenerateDataText %></p>
<% using (Html.BeginForm("GenerateDataForm", "Users", new { gadgetId = Request["gadgetId"] })) { %>
    <%: GadgetResources.GenerateDataNumDays %> <%= Html.TextBox("NumDays") %>
    <input type="submit" />
<% } %>
