// Stand-in for SharePoint's SPFolder: a list's root folder, holding the list's files.
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public class SPFolder
    {
        private readonly XElement list;

        internal SPFolder(XElement list)
        {
            this.list = list;
        }

        public SPFileCollection Files => new SPFileCollection(list);
    }
}
