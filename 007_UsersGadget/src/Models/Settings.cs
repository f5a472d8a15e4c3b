/*
 * Holds one gadget instance's display settings as stored in the Dynamic Data Store, where
 * LoadSettings finds them by the GadgetId property.
 */
using System;

namespace UsersGadget.Models
{
    public class Settings : SettingsBase
    {
        private Guid _gadgetId;

        public Settings()
        {

        }

        public Settings(Guid gadgetId)
        {
            GadgetId = gadgetId;
        }
        
        public Guid GadgetId
        {
            get { return _gadgetId; }
            private set { _gadgetId = value; }
        }
    }
}
