// Stand-in for SharePoint's SPListItem: an item of a list of the site description.
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public class SPListItem
    {
        private readonly XElement item;

        internal SPListItem(XElement item)
        {
            this.item = item;
        }

        public int ID => (int)item.Attribute("id");

        public string Title => (string)item.Attribute("title");

        public string Name => (string)item.Attribute("name");

        public SPFile File => new SPFile(item);

        // The value of the field of this internal name: the attribute of that name.
        public object this[string fieldName]
        {
            get => (string)item.Attribute(fieldName);
            set => item.SetAttributeValue(fieldName, value);
        }
    }
}
