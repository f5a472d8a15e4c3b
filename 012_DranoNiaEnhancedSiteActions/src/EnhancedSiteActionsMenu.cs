/*
 * Builds extra entries for a SharePoint menu control, adding each one only when the current user
 * holds the matching permission on the current web. CreateChildControls turns off the site
 * collection's access-denied redirect so that CheckPermissions throws, and each section catches
 * that and skips itself. It then calls the four Add methods in turn and restores the setting. Each
 * Add method creates a submenu with a fixed sequence, fills it with link items from the two static
 * factory methods, and appends it to this control's Controls.
 */
using System;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;

namespace DranoNia.EnhancedSiteActions
{
  /// <summary>
  /// Holds no fields; every value comes from SPContext.Current each time the child controls are
  /// built.
  /// </summary>
  public class EnhancedSiteActionsMenu : WebControl
  {
    protected override void CreateChildControls()
    {
      // With this false, a failed CheckPermissions throws UnauthorizedAccessException instead of
      // redirecting to the access denied page. Every catch block in this class depends on that, so
      // this must run before any check; the site's own setting is put back once the menu is built.
      bool catchAccessDenied = SPContext.Current.Site.CatchAccessDeniedException;
      SPContext.Current.Site.CatchAccessDeniedException = false;
      base.CreateChildControls();
      try
      {
        // ManageSubwebs is checked on the current web, but the item links to the settings page
        // under the site collection's URL, so a user with that right on a subsite gets a link to
        // the collection's settings.
        SPContext.Current.Web.CheckPermissions(SPBasePermissions.ManageSubwebs);
        MenuItemTemplate mt = GetNewItemTemplate(
          "Top Level Site Settings",
          SPContext.Current.Site.Url + @"/_layouts/settings.aspx",
          @"/_layouts/images/crtsite.gif",
          "Manage site settings for top level site.");
        // 399 places this single item just ahead of the submenus, which take sequences 400 to 403.
        mt.Sequence = 399;
        this.Controls.Add(mt);
      }
      catch (UnauthorizedAccessException)
      {
        // do nothing for this.
      }

      // Each call checks its own permission and returns early when it is missing, so any subset of
      // the four submenus may appear; the call order here matches their sequences 400 to 403.
      AddListSettings();
      AddFeatureSettings();
      AddUserAndPermissions();
      AddGalleries();
      SPContext.Current.Site.CatchAccessDeniedException = catchAccessDenied;
    }

    private void AddListSettings()
    {

      try
      {
        // ManageLists on the current web gates the whole submenu; individual lists are not checked
        // one by one.
        SPContext.Current.Web.CheckPermissions(SPBasePermissions.ManageLists);
      }
      catch (UnauthorizedAccessException)
      {
        return;
      }

      SubMenuTemplate smt = GetNewMenuTemplate(
        "DranoNia.EnhancedSiteActions.ListSettings",
        "List Settings", "Manage settings for lists on this site.",
        @"/_layouts/images/lg_ICASCX.gif", 400);

      // Doubled braces emit literal braces, so for web URL W and list ID G the result is
      // W/_layouts/listedit.aspx?List={G}, because Guid.ToString() adds no braces of its own.
      string lstUrl = @"{0}/_layouts/listedit.aspx?List={{{1}}}";

      foreach (SPList list in SPContext.Current.Web.Lists)
      {
        // Hidden lists get no entry; if every list is hidden, the submenu is still added with no
        // items.
        if (list.Hidden)
          continue;
        
        string listUrl = string.Format(lstUrl, SPContext.Current.Web.Url, list.ID.ToString());
        // Each item reuses the list's own title and icon, and items are added in the order the
        // web's Lists collection yields them.
        MenuItemTemplate mt = GetNewItemTemplate(list.Title, listUrl, list.ImageUrl,
          string.Format("Manage settings for {0}.", list.Title));
        smt.Controls.Add(mt);
      }

      this.Controls.Add(smt);
    }

    private void AddFeatureSettings()
    {
      try
      {
        // ManageWeb gates both items, including the one for the whole site collection.
        SPContext.Current.Web.CheckPermissions(SPBasePermissions.ManageWeb);
      }
      catch (UnauthorizedAccessException)
      {
        return;
      }

      SubMenuTemplate smt = GetNewMenuTemplate(
        "DranoNia.EnhancedSiteActions.FeatureSettings",
        "Feature Settings", "Manage features for this site.",
        @"/_layouts/images/WssBasicWebPartsFeature.gif", 401);

      string curlSite = @"{0}/_layouts/ManageFeatures.aspx";
      curlSite = string.Format(curlSite, SPContext.Current.Web.Url);

      MenuItemTemplate curlSiteMt = GetNewItemTemplate(
        "Site Features", curlSite, @"/_layouts/images/WssBasicWebPartsFeature.gif",
        "Manage features for this site.");

      smt.Controls.Add(curlSiteMt);

      // Scope=Site on the collection URL opens the site collection features, while the item above,
      // without it, targets the current web.
      MenuItemTemplate curlSiteCollectionMt = GetNewItemTemplate(
        "Site Collection features", SPContext.Current.Site.Url + @"/_layouts/ManageFeatures.aspx?Scope=Site",
        @"/_layouts/images/WssBasicWebPartsFeature.gif",
        "Manage features for this site collection.");

      smt.Controls.Add(curlSiteCollectionMt);

      this.Controls.Add(smt);

    }

    private void AddUserAndPermissions()
    {
      try
      {
        SPContext.Current.Web.CheckPermissions(SPBasePermissions.ManagePermissions);
      }
      catch (UnauthorizedAccessException)
      {
        return; // do nothing if there is no permissions.
      }

      SubMenuTemplate smt = GetNewMenuTemplate(
        "DranoNia.EnhancedSiteActions.UserAndPermissions",
        "User and Permissions", "Manage permissions for this site.",
        @"/_layouts/images/menuprofile.gif", 402);

      string curlPeopleAndGroups = @"{0}/_layouts/people.aspx";
      curlPeopleAndGroups = string.Format(curlPeopleAndGroups, SPContext.Current.Web.Url);

      MenuItemTemplate curlPeopleAndGroupsMt = GetNewItemTemplate(
        "People and Groups", curlPeopleAndGroups, @"/_layouts/images/PPEOPLE.GIF",
        "Manage people and groups for this site.");

      smt.Controls.Add(curlPeopleAndGroupsMt);

      string curlAdvancedPermissions = @"{0}/_layouts/user.aspx";
      curlAdvancedPermissions = string.Format(curlAdvancedPermissions, SPContext.Current.Web.Url);

      MenuItemTemplate curlAdvancedPermissionsMt = GetNewItemTemplate(
        "Advanced Permissions", curlAdvancedPermissions, @"/_layouts/images/menuprofile.gif",
        "Manage advanced permissions for this site.");

      smt.Controls.Add(curlAdvancedPermissionsMt);

      this.Controls.Add(smt);

    }

    private void AddGalleries()
    {
      try
      {
        // The same ManageWeb right on the same web also gates the feature submenu, so both
        // submenus appear or neither does.
        SPContext.Current.Web.CheckPermissions(SPBasePermissions.ManageWeb);
      }
      catch (UnauthorizedAccessException)
      {
        return;
      }

      SubMenuTemplate smt = GetNewMenuTemplate(
        "DranoNia.EnhancedSiteActions.Galliers",
        "Galleries", "Manage galleries for this site.",
        @"/_layouts/images/VWCNTNT.GIF", 403);

      string curlContentTypes = @"{0}/_layouts/mngctype.aspx";
      curlContentTypes = string.Format(curlContentTypes, SPContext.Current.Web.Url);

      MenuItemTemplate curlContentTypesMt = GetNewItemTemplate(
        "Content Types", curlContentTypes, @"/_layouts/images/menuspreadsheet.gif",
        "Manage content types for this site.");

      smt.Controls.Add(curlContentTypesMt);

      string curlSiteColumns = @"{0}/_layouts/mngfield.aspx";
      curlSiteColumns = string.Format(curlSiteColumns, SPContext.Current.Web.Url);

      MenuItemTemplate curlSiteColumnsMt = GetNewItemTemplate(
        "Site Columns", curlSiteColumns, "/_layouts/images/menuaddcolumn.gif", 
        "Manage site columns for this site.");

      smt.Controls.Add(curlSiteColumnsMt);

      // The web part gallery path is built from the site collection URL, unlike the two items
      // above, which use the current web.
      string siteWebPartsUrl = string.Format("{0}/_catalogs/wp/Forms/AllItems.aspx", 
        SPContext.Current.Site.Url);

      MenuItemTemplate siteWebPartsMt = GetNewItemTemplate(
        "Web Parts", siteWebPartsUrl, @"/_layouts/images/WssBasicWebPartsFeature.gif",
        "Manage web parts for this site collection.");

      smt.Controls.Add(siteWebPartsMt);

      this.Controls.Add(smt);
      
    }

    /// <summary>
    /// Builds a link item that navigates to url when clicked; it sets no Sequence, so callers
    /// assign one where placement matters, as CreateChildControls does.
    /// </summary>
    private static MenuItemTemplate GetNewItemTemplate(
      string text, string url, string imageUrl, string description)
    {
      MenuItemTemplate mt = new MenuItemTemplate();
      mt.Text = text;
      mt.ClientOnClickNavigateUrl = url;
      mt.ImageUrl = imageUrl;
      mt.Description = description;
      return mt;
    }

    /// <summary>
    /// Each caller passes its own namespaced id, so every submenu gets a distinct control ID within
    /// this control, and sequence fixes its position among the added entries.
    /// </summary>
    private static SubMenuTemplate GetNewMenuTemplate(
      string id, string text, string description,
      string imageUrl, int sequence)
    {
      SubMenuTemplate smt = new SubMenuTemplate();
      smt.Text = text;
      smt.Description = description;
      smt.ID = id;
      smt.ImageUrl = imageUrl;
      smt.Sequence = sequence;
      return smt;
    }
  }
}
