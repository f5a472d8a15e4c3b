// Stand-in for SharePoint's SPListCollection: the lists of a web.
using System;
using System.Collections.Generic;

namespace Microsoft.SharePoint
{
    public class SPListCollection : List<SPList>
    {
        internal SPListCollection(IEnumerable<SPList> lists) : base(lists)
        {
        }

        public SPList this[Guid id] => Find(list => list.ID == id);
    }
}
