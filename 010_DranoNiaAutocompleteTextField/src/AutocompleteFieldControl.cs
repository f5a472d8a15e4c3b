/*
 * Renders an AutocompleteTextField in new and edit forms as a text box driven by an AJAX Control
 * Toolkit AutoCompleteExtender that queries the stored service path. The field sets the six
 * settings through the public properties before the control builds its children.
 * CreateChildControls then finds TextBox1 and AutoCompleteExtender1 in the
 * AutocompleteFieldControl template and copies the settings onto them. OnInit makes sure a
 * ScriptManager exists, which the extender requires. Value and Focus build the child controls
 * first, then work on the text box.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint.WebControls;
using AjaxControlToolkit;


namespace DranoNia.AutocompleteTextField {
    public class AutocompleteFieldControl : BaseFieldControl {

        private string selList;
        private int listInterval;
        private int itemsToDisplay;
        private int minimumPrefixLength;
        private bool enableAnimations;
        private string delimiterCharacters;

        protected TextBox TextBox1;
        protected AutoCompleteExtender AutoCompleteExtender1;

        /// <summary>
        /// string.Format replaces each {0} with the control's ClientID, and each doubled brace
        /// becomes a single brace in the embedded script. A lone { or } added here would make
        /// Format throw a FormatException.
        /// </summary>
        private const string animationsXML = "<OnShow> \n" +
        "    <Sequence> \n" +
        "        <OpacityAction Opacity=\"0\" /> \n" +
        "        <HideAction Visible=\"true\" /> \n" +
        "         \n" +
        "        <ScriptAction Script=\" \n" +
        "            // Cache the size and setup the initial size \n" +
        "            var behavior = $find('{0}'); \n" +
        "            if (!behavior._height) {{ \n" +
        "                var target = behavior.get_completionList(); \n" +
        "                behavior._height = target.offsetHeight - 2; \n" +
        "                target.style.height = '0px'; \n" +
        "            }}\" /> \n" +
        "         \n" +
        "        <Parallel Duration=\".2\"> \n" +
        "            <FadeIn /> \n" +
        "            <Length PropertyKey=\"height\" StartValue=\"0\" EndValueScript=\"$find('{0}')._height\" /> \n" +
        "        </Parallel> \n" +
        "    </Sequence> \n" +
        "</OnShow> \n" +
        "<OnHide> \n" +
        "    <Parallel Duration=\".2\"> \n" +
        "        <FadeOut /> \n" +
        "        <Length PropertyKey=\"height\" StartValueScript=\"$find('{0}')._height\" EndValue=\"0\" /> \n" +
        "    </Parallel> \n" +
        "</OnHide>";

        protected override void OnInit(EventArgs e) {
            base.OnInit(e);
            ScriptManager sm = ScriptManager.GetCurrent(Page);
            // A ScriptManager is created only when the page has none. It is added as the first
            // child of this control, and only if the page has a server form.
            if (null == sm) {
                sm = new ScriptManager();
                sm.EnablePartialRendering = true;
                sm.EnableScriptLocalization = true;
                // At startup on the client, this saves the form's action in _spOriginalFormAction.
                Page.ClientScript.RegisterStartupScript(typeof(AutocompleteFieldControl), ID, "_spOriginalFormAction = document.forms[0].action;", true);
                if (Page.Form != null) {
                    string formOnSubmitAtt = Page.Form.Attributes["onsubmit"];
                    // Only the exact onsubmit text return _spFormOnSubmitWrapper(); is rewritten,
                    // so that the wrapper is called without its result being returned. Any other
                    // onsubmit value is left alone.
                    if (!string.IsNullOrEmpty(formOnSubmitAtt) && formOnSubmitAtt == "return _spFormOnSubmitWrapper();") {
                        Page.Form.Attributes["onsubmit"] = "_spFormOnSubmitWrapper();";
                    }
                    Controls.AddAt(0, sm);
                }
            }
        }

        protected override string DefaultTemplateName {
            get {
                return "AutocompleteFieldControl";
            }
        }

        public override object Value {
            get {
                EnsureChildControls();
                return TextBox1.Text;
            }
            set {
                EnsureChildControls();
                // A null value, as for an empty field, leaves the box empty.
                TextBox1.Text = Convert.ToString(value);
            }
        }

        public override void Focus() {
            EnsureChildControls();
            TextBox1.Focus();
        }


        protected override void CreateChildControls() {
            // Without a Field nothing is built. In display mode the base template is built, but
            // the text box and extender are not wired.
            if (null == Field) return;
            base.CreateChildControls();
            if (SPControlMode.Display == ControlMode) return;

            TextBox1 = (TextBox)TemplateContainer.FindControl("TextBox1");
            AutoCompleteExtender1 = (AutoCompleteExtender)TemplateContainer.FindControl("AutoCompleteExtender1");
            AutoCompleteExtender1.CompletionInterval = ListInterval;
            AutoCompleteExtender1.CompletionSetCount = ItemsToDisplay;
            AutoCompleteExtender1.MinimumPrefixLength = MinimumPrefixLength;
            if (EnableAnimations) {
                // BehaviorID is set to the ClientID so that the $find calls in the formatted
                // animation script reach this extender. With animations off, neither property is
                // set.
                AutoCompleteExtender1.BehaviorID = this.ClientID;
                AutoCompleteExtender1.Animations = string.Format(animationsXML, this.ClientID);
            }
            TextBox1.TabIndex = TabIndex;
            TextBox1.CssClass = "ms-long";
            // Input is capped at 255 characters regardless of the settings.
            TextBox1.MaxLength = 255;
            // The service path is the field's stored lookup list value, so completions come from
            // the service built for that list.
            AutoCompleteExtender1.ServicePath = SelectedList;
            AutoCompleteExtender1.DelimiterCharacters = DelimiterCharacters;
        }


        /// <summary>
        /// These are plain settings with no checks. AutocompleteTextField.FieldRenderingControl
        /// fills them before the template is built.
        /// </summary>
        public string SelectedList {
            set {
                selList = value;
            }
            get {
                return selList;
            }
        }

        public int ListInterval {
            set {
                listInterval = value;
            }
            get {
                return listInterval;
            }
        }

        public int ItemsToDisplay {
            set {
                itemsToDisplay = value;
            }
            get {
                return itemsToDisplay;
            }
        }

        public int MinimumPrefixLength {
            set {
                minimumPrefixLength = value;
            }
            get {
                return minimumPrefixLength;
            }
        }

        public bool EnableAnimations {
            set {
                enableAnimations = value;
            }
            get {
                return enableAnimations;
            }
        }

        public string DelimiterCharacters {
            set {
                delimiterCharacters = value;
            }
            get {
                return delimiterCharacters;
            }
        }

    }
}
