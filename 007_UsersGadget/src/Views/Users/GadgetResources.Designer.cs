namespace UsersGadget.Views.Users
{


    /// <summary>
    ///   Provides access to string resources for Users form.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class GadgetResources
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GadgetResources()
        {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("UsersGadget.Views.Users.GadgetResources", typeof(GadgetResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Generate data:.
        /// </summary>
        public static string GenerateDataHeading
        {
            get
            {
                return ResourceManager.GetString("GenerateDataHeading", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Days count:.
        /// </summary>
        public static string GenerateDataNumDays
        {
            get
            {
                return ResourceManager.GetString("GenerateDataNumDays", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This tool must be used for testing reasons. Configured number of users will be created in DDS and stored..
        /// </summary>
        public static string GenerateDataText
        {
            get
            {
                return ResourceManager.GetString("GenerateDataText", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Last update:.
        /// </summary>
        public static string LastUpdate
        {
            get
            {
                return ResourceManager.GetString("LastUpdate", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Gadget settings:.
        /// </summary>
        public static string SettingsHeading
        {
            get
            {
                return ResourceManager.GetString("SettingsHeading", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Height:.
        /// </summary>
        public static string SettingsHeight
        {
            get
            {
                return ResourceManager.GetString("SettingsHeight", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Roles to show:.
        /// </summary>
        public static string SettingsRolesToShow
        {
            get
            {
                return ResourceManager.GetString("SettingsRolesToShow", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Show subscriber information.
        /// </summary>
        public static string SettingsShowSubscriberInformation
        {
            get
            {
                return ResourceManager.GetString("SettingsShowSubscriberInformation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Show user information.
        /// </summary>
        public static string SettingsShowUserInformation
        {
            get
            {
                return ResourceManager.GetString("SettingsShowUserInformation", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total number of subscribers.
        /// </summary>
        public static string TotalNumberOfSubscribers
        {
            get
            {
                return ResourceManager.GetString("TotalNumberOfSubscribers", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Total number of users.
        /// </summary>
        public static string TotalNumberOfUsers
        {
            get
            {
                return ResourceManager.GetString("TotalNumberOfUsers", resourceCulture);
            }
        }
    }
}
