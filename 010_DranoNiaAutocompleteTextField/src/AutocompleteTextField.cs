/*
 * Defines a multi-line text field type that stores the autocomplete settings as custom properties
 * and hands them to AutocompleteFieldControl. Each setting has three sources: a pending value in a
 * static dictionary keyed by ContextId, a private backing field, and the stored custom property,
 * which Init loads lazily into that backing field. Getters return the pending value for the
 * current context if there is one, and otherwise the backing field. Update writes the getter
 * results to the custom properties, saves, and then drops the pending values for that context.
 * OnAdded calls Update, so a new field's pending values are stored once the field is added.
 */
using System.Collections.Concurrent;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;


namespace DranoNia.AutocompleteTextField {
    public class AutocompleteTextField : SPFieldMultiLineText {

        /// <summary>
        /// These dictionaries are static, so they are shared by every instance and thread in the
        /// process. An entry lives from an Update…Property call until Update removes it under the
        /// same ContextId.
        /// </summary>
        private static ConcurrentDictionary<int, string> updatedLookUpListProperty = new ConcurrentDictionary<int, string>();
        private static ConcurrentDictionary<int, int> updatedListIntervalProperty = new ConcurrentDictionary<int, int>();
        private static ConcurrentDictionary<int, int> updatedMinimumPrefixLengthProperty = new ConcurrentDictionary<int, int>();
        private static ConcurrentDictionary<int, int> updatedItemsToDisplayProperty = new ConcurrentDictionary<int, int>();
        private static ConcurrentDictionary<int, bool> updatedEnableAnimationsProperty = new ConcurrentDictionary<int, bool>();
        private static ConcurrentDictionary<int, string> updatedDelimiterCharactersProperty = new ConcurrentDictionary<int, string>();

        public void UpdateLookUpListProperty(string value) {
            // This overwrites any pending value for this context and leaves the backing field
            // untouched.
            updatedLookUpListProperty[ContextId] = value;
        }
        public string LookUpList {
            get {
                Init();
                // Init runs first so that the stored value is in the backing field. A pending
                // value for the context wins over it, even a pending null.
                return updatedLookUpListProperty.ContainsKey(ContextId) ? updatedLookUpListProperty[ContextId] : lookuplist;
            }
            set {
                // Any setter marks the object initialized. If a set happens before the first get,
                // Init never loads the stored custom properties into the other backing fields.
                isInitialized = true;
                lookuplist = value;
            }
        }
        /// <summary>
        /// Stays false until Init finishes or any setter runs.
        /// </summary>
        private bool isInitialized = false;
        private string lookuplist;
        public void UpdateListIntervalProperty(int value) {
            updatedListIntervalProperty[ContextId] = value;
        }
        public int ListInterval {
            get {
                Init();
                if (updatedListIntervalProperty.ContainsKey(ContextId)) {
                    return updatedListIntervalProperty[ContextId];
                }
                return listInterval;
            }
            set {
                isInitialized = true;
                listInterval = value;
            }
        }
        public void UpdateMinimumPrefixLengthProperty(int value) {
            updatedMinimumPrefixLengthProperty[ContextId] = value;
        }
        private int listInterval;
        public int MinimumPrefixLength {
            get {
                Init();
                if (updatedMinimumPrefixLengthProperty.ContainsKey(ContextId)) {
                    return updatedMinimumPrefixLengthProperty[ContextId];
                }
                return minimumPrefixLength;
            }
            set {
                isInitialized = true;
                minimumPrefixLength = value;
            }
        }
        public void UpdateItemsToDisplayProperty(int value) {
            updatedItemsToDisplayProperty[ContextId] = value;
        }
        private int minimumPrefixLength;
        public int ItemsToDisplay {
            get {
                Init();
                if (updatedItemsToDisplayProperty.ContainsKey(ContextId)) {
                    return updatedItemsToDisplayProperty[ContextId];
                }
                return itemsToDisplay;
            }
            set {
                isInitialized = true;
                itemsToDisplay = value;
            }
        }
        public void UpdateEnableAnimationsProperty(bool value) {
            updatedEnableAnimationsProperty[ContextId] = value;
        }
        private int itemsToDisplay;
        public bool EnableAnimations {
            get {
                Init();
                if (updatedEnableAnimationsProperty.ContainsKey(ContextId)) {
                    return updatedEnableAnimationsProperty[ContextId];
                }
                return enableAnimations;
            }
            set {
                isInitialized = true;
                enableAnimations = value;
            }
        }
        public void UpdateDelimiterCharactersProperty(string value) {
            updatedDelimiterCharactersProperty[ContextId] = value;
        }
        private bool enableAnimations;
        public string DelimiterCharacters {
            get {
                Init();
                if (updatedDelimiterCharactersProperty.ContainsKey(ContextId)) {
                    return updatedDelimiterCharactersProperty[ContextId];
                }
                return delimiterCharacters;
            }
            set {
                isInitialized = true;
                delimiterCharacters = value;
            }
        }
        private string delimiterCharacters;
        /// <summary>
        /// This is the key of the pending-value dictionaries: the hash code of the current
        /// SPContext object. A pending value is found again only where SPContext.Current gives an
        /// object with the same hash code.
        /// </summary>
        public int ContextId {
            get {
                return SPContext.Current.GetHashCode();
            }
        }

        public AutocompleteTextField(SPFieldCollection fields, string fieldName) : base(fields, fieldName) {
        }

        public AutocompleteTextField(SPFieldCollection fields, string typeName, string displayName) : base(fields, typeName, displayName) {
        }

        /// <summary>
        /// Each read builds a new control and copies in the effective settings, pending values
        /// included, along with the field's internal name.
        /// </summary>
        public override BaseFieldControl FieldRenderingControl {
            get {
                AutocompleteFieldControl autocompleteFieldControl = new AutocompleteFieldControl();
                autocompleteFieldControl.SelectedList = LookUpList;
                autocompleteFieldControl.ListInterval = ListInterval;
                autocompleteFieldControl.ItemsToDisplay = ItemsToDisplay;
                autocompleteFieldControl.MinimumPrefixLength = MinimumPrefixLength;
                autocompleteFieldControl.EnableAnimations = EnableAnimations;
                autocompleteFieldControl.DelimiterCharacters = DelimiterCharacters;
                autocompleteFieldControl.FieldName = InternalName;
                return autocompleteFieldControl;
            }
        }

        public override void OnAdded(SPAddFieldOptions op) {
            base.OnAdded(op);
            // Saving again after the add writes the settings, including values parked for a new
            // field, to the custom properties.
            Update();
        }

        public override void Update() {
            // The getters run Init and prefer pending values, so this stores what the editor
            // chose. It must come before the dictionaries are cleared below, or the pending values
            // would be lost before they are stored.
            this.SetCustomProperty("LookUpList", this.LookUpList);
            this.SetCustomProperty("ListInterval", this.ListInterval);
            this.SetCustomProperty("ItemsToDisplay", this.ItemsToDisplay);
            this.SetCustomProperty("MinimumPrefixLength", this.MinimumPrefixLength);
            this.SetCustomProperty("EnableAnimations", this.EnableAnimations);
            this.SetCustomProperty("DelimiterCharacters", this.DelimiterCharacters);

            base.Update();

            // Only the current context's entries are removed, so pending values of other contexts
            // are kept.
            if (updatedLookUpListProperty.ContainsKey(ContextId)) {
                updatedLookUpListProperty.TryRemove(ContextId, out _);
            }
            if (updatedListIntervalProperty.ContainsKey(ContextId)) {
                updatedListIntervalProperty.TryRemove(ContextId, out _);
            }
            if (updatedItemsToDisplayProperty.ContainsKey(ContextId)) {
                updatedItemsToDisplayProperty.TryRemove(ContextId, out _);
            }
            if (updatedMinimumPrefixLengthProperty.ContainsKey(ContextId)) {
                updatedMinimumPrefixLengthProperty.TryRemove(ContextId, out _);
            }
            if (updatedEnableAnimationsProperty.ContainsKey(ContextId)) {
                updatedEnableAnimationsProperty.TryRemove(ContextId, out _);
            }
            if (updatedDelimiterCharactersProperty.ContainsKey(ContextId)) {
                updatedDelimiterCharactersProperty.TryRemove(ContextId, out _);
            }
        }

        //Using lazy load initialisation by calling Init() at the start of every public properties to ensure no access before initialisation.
        private void Init() {
            // After Init or any setter has run, it returns at once, so stored properties are read
            // at most once per instance.
            if (isInitialized) {
                return;
            }

            // A missing (null) property leaves its backing field at the type default: null for
            // strings, 0 for numbers, false for the flag.
            if (this.GetCustomProperty("LookUpList") != null) {
                // The setters already set isInitialized. The final assignment below covers the
                // case where nothing is stored.
                LookUpList = this.GetCustomProperty("LookUpList").ToString();
            }
            if (this.GetCustomProperty("ListInterval") != null) {
                // The casts need the stored values to come back boxed as int and bool. Otherwise
                // they throw an InvalidCastException.
                ListInterval = (int)this.GetCustomProperty("ListInterval");
            }
            if (this.GetCustomProperty("ItemsToDisplay") != null) {
                ItemsToDisplay = (int)this.GetCustomProperty("ItemsToDisplay");
            }
            if (this.GetCustomProperty("MinimumPrefixLength") != null) {
                MinimumPrefixLength = (int)this.GetCustomProperty("MinimumPrefixLength");
            }
            if (this.GetCustomProperty("EnableAnimations") != null) {
                EnableAnimations = (bool)this.GetCustomProperty("EnableAnimations");
            }
            if (this.GetCustomProperty("DelimiterCharacters") != null) {
                DelimiterCharacters = (string)this.GetCustomProperty("DelimiterCharacters");
            }
            isInitialized = true;
        }

    }
}
