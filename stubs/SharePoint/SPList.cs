// Stand-in for SharePoint's SPList: a list of the site description.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public class SPList
    {
        private readonly XElement list;

        internal SPList(XElement list)
        {
            this.list = list;
        }

        public Guid ID => new Guid((string)list.Attribute("id"));

        public string Title => (string)list.Attribute("title");

        public bool Hidden => (bool?)list.Attribute("hidden") ?? false;

        public string ImageUrl => (string)list.Attribute("imageUrl");

        public List<SPListItem> Items => list.Elements("item").Select(item => new SPListItem(item)).ToList();

        public SPFolder RootFolder => new SPFolder(list);

        /// <summary>
        /// An id with no item gives null in this stub, where SharePoint throws ArgumentException.
        /// </summary>
        public SPListItem GetItemById(int id) => Items.Find(item => item.ID == id);

        public SPFieldCollection Fields => new SPFieldCollection(list);

        /// <summary>
        /// The item joins the list at once, with its id, where SharePoint's new item waits for
        /// Update.
        /// </summary>
        public SPListItem AddItem() => new SPListItem(NewItem(list));

        // A new item of the list, numbered after the highest of its items.
        internal static XElement NewItem(XElement list)
        {
            XElement item = new XElement("item", new XAttribute("id", list.Elements("item").Select(other => (int)other.Attribute("id")).DefaultIfEmpty().Max() + 1));
            list.Add(item);
            return item;
        }
    }
}
