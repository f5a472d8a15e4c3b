/*
 * Form model for test-data generation. NumDays sets how many daily points to create, and GadgetId
 * can only be set through the constructor, never through binding.
 */
using System;

namespace UsersGadget.Models
{
    public class GenerateData
    {
        private Guid _gadgetId;
        private int _numDays;

        public GenerateData()
        {
            
        }

        public GenerateData(Guid gadgetId)
        {
            GadgetId = gadgetId;
        }

        public Guid GadgetId
        {
            get { return _gadgetId; }
            private set { _gadgetId = value; }
        }

        public int NumDays
        {
            get { return _numDays; }
            set { _numDays = value; }
        }
    }
}
