/*
 * Edits the six autocomplete settings of an AutocompleteTextField on the column settings page.
 * InitializeWithField copies the field's values into private fields. CreateChildControls fills the
 * controls from those fields, and OnSaveChange reads the controls back and writes them to the
 * field. InitializeWithField must therefore run before the child controls are built, or the
 * controls show only defaults. The lookup list is held as a web service path whose segments carry
 * the site, web and list IDs, and that is how an already chosen list is found again.
 */
using System;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;

namespace DranoNia.AutocompleteTextField {
    public class AutocompleteEditor : System.Web.UI.UserControl, IFieldEditor {

        protected DropDownList ListDropDownList;
        protected System.Web.UI.WebControls.TextBox ListIntervalTextBox;
        protected System.Web.UI.WebControls.TextBox ItemsToDisplayTextBox;
        protected System.Web.UI.WebControls.TextBox MinimumPrefixLengthTextBox;
        protected System.Web.UI.WebControls.CheckBox EnableAnimationsCheckBox;
        protected System.Web.UI.WebControls.TextBox DelimiterCharactersTextBox;
        /// <summary>
        /// Filled either from the field by InitializeWithField or from the controls by
        /// OnSaveChange. Null, empty and zero mean the setting is unset.
        /// </summary>
        private string selectedList;
        private int selectedListInterval;
        private int selectedItemsToDisplay;
        private int selectedMinimumPrefixLength;
        private bool selectedEnableAnimations;
        private string selectedDelimiterCharacters;

        protected override void CreateChildControls() {
            base.CreateChildControls();
            // When no list is chosen yet, every non-hidden list of the current web is offered.
            // Each item's value is the service path built for that list.
            if ((this.selectedList == string.Empty) || (this.selectedList == null)) {
                foreach (SPList oList in SPContext.Current.Web.Lists) {
                    if (!(oList.Hidden)) {
                        // The path ends in site ID, web ID, list ID, _vti_bin and the .asmx name.
                        // Those IDs therefore sit at fixed positions counted from the end, even
                        // though the site URL itself contains slashes.
                        string sServicePath = String.Format("{0}/{1}/{2}/{3}/_vti_bin/DranoNiaAutocompleteTextFieldService.asmx", SPContext.Current.Site.Url, SPContext.Current.Site.ID.ToString(), SPContext.Current.Web.ID.ToString(), oList.ID.ToString());	
                        ListDropDownList.Items.Add(new ListItem(oList.Title, sServicePath));					
                    }
                }
            } else {
                // Example: siteUrl/S/W/L/_vti_bin/service.asmx splits so that Length-1 is the
                // .asmx name, Length-2 is _vti_bin, Length-3 is L, Length-4 is W and Length-5 is
                // S. A value not shaped like this makes the Guid constructor throw.
                string[] sSelectedListArray = selectedList.Split(char.Parse("/"));
                // The site and web are opened only to read titles, and the using blocks dispose
                // them.
                using (SPSite oSite = new SPSite(new Guid(sSelectedListArray[sSelectedListArray.Length - 5]))) {
                    using (SPWeb oWeb = oSite.OpenWeb(new Guid(sSelectedListArray[sSelectedListArray.Length - 4]))) {
                        SPList oList = oWeb.Lists[new Guid(sSelectedListArray[sSelectedListArray.Length - 3])];
                        // In both branches the drop-down holds just the stored list and is
                        // disabled, so the lookup list cannot be changed once it is saved. A list
                        // on another web gets that web's title appended.
                        if (SPContext.Current.Web.ID == oWeb.ID) {
                            ListDropDownList.Items.Add(new ListItem(oList.Title, selectedList));
                            ListDropDownList.Enabled = false;
                        } else {
                            ListDropDownList.Items.Add(new ListItem(string.Format("{0} (on {1})", oList.Title, oWeb.Title), selectedList));
                            ListDropDownList.Enabled = false;
                        }
                    }
                }
            }
            // A stored 0 cannot be told apart from an unset value, so it is shown as the default:
            // 500 for the interval, 10 items, and prefix length 1.
            if (this.selectedListInterval == 0) { this.selectedListInterval = 500; }
            if (this.selectedItemsToDisplay == 0) { this.selectedItemsToDisplay = 10; }
            if (this.selectedMinimumPrefixLength == 0) { this.selectedMinimumPrefixLength = 1; }
            this.ListIntervalTextBox.Text = this.selectedListInterval.ToString();
            this.ItemsToDisplayTextBox.Text = this.selectedItemsToDisplay.ToString();
            this.MinimumPrefixLengthTextBox.Text = this.selectedMinimumPrefixLength.ToString();
            this.EnableAnimationsCheckBox.Checked = this.selectedEnableAnimations;
            this.DelimiterCharactersTextBox.Text = this.selectedDelimiterCharacters;
        }


        #region IFieldEditor Members

        public bool DisplayAsNewSection {
            get { return true; }
        }

        /// <summary>
        /// Any other field type leaves every setting unset, so the controls show their defaults.
        /// </summary>
        public void InitializeWithField(SPField field) {
            AutocompleteTextField autocompleteField = field as AutocompleteTextField;
            if (null != autocompleteField) {
                this.selectedList = autocompleteField.LookUpList;
                this.selectedListInterval = autocompleteField.ListInterval;
                this.selectedItemsToDisplay = autocompleteField.ItemsToDisplay;
                this.selectedMinimumPrefixLength = autocompleteField.MinimumPrefixLength;
                this.selectedEnableAnimations = autocompleteField.EnableAnimations;
                this.selectedDelimiterCharacters = autocompleteField.DelimiterCharacters;
            }
        }

        public void OnSaveChange(SPField field, bool isNewField) {
            // save field settings
            this.selectedList = this.ListDropDownList.SelectedValue;
            // int.Parse throws a FormatException on empty or non-numeric text, which ends the save
            // before the field is touched.
            this.selectedListInterval = int.Parse(this.ListIntervalTextBox.Text);
            this.selectedItemsToDisplay = int.Parse(this.ItemsToDisplayTextBox.Text);
            this.selectedMinimumPrefixLength = int.Parse(this.MinimumPrefixLengthTextBox.Text);
            this.selectedEnableAnimations = this.EnableAnimationsCheckBox.Checked;
            this.selectedDelimiterCharacters = this.DelimiterCharactersTextBox.Text;
            AutocompleteTextField autocompleteField = field as AutocompleteTextField;
            // For a new field, the values are parked in the static per-context store through the
            // Update methods, where the field's getters and its Update pick them up. For an
            // existing field, the setters are called directly.
            if (isNewField) {
                autocompleteField.UpdateLookUpListProperty(this.selectedList);
                autocompleteField.UpdateListIntervalProperty(this.selectedListInterval);
                autocompleteField.UpdateItemsToDisplayProperty(this.selectedItemsToDisplay);
                autocompleteField.UpdateMinimumPrefixLengthProperty(this.selectedMinimumPrefixLength);
                autocompleteField.UpdateEnableAnimationsProperty(this.selectedEnableAnimations);
                autocompleteField.UpdateDelimiterCharactersProperty(this.selectedDelimiterCharacters);
            } else {
                autocompleteField.LookUpList = this.selectedList;
                autocompleteField.ListInterval = this.selectedListInterval;
                autocompleteField.ItemsToDisplay = this.selectedItemsToDisplay;
                autocompleteField.MinimumPrefixLength = this.selectedMinimumPrefixLength;
                autocompleteField.EnableAnimations = this.selectedEnableAnimations;
                autocompleteField.DelimiterCharacters = this.selectedDelimiterCharacters;
            }
        }


        #endregion
    }
}
