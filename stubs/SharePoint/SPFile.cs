// Stand-in for SharePoint's SPFile: the file of a document library's item of the site description, its
// content the item's text.
using System.Text;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public class SPFile
    {
        private readonly XElement item;

        internal SPFile(XElement item)
        {
            this.item = item;
        }

        public string Name => (string)item.Attribute("name");

        public byte[] OpenBinary() => Encoding.UTF8.GetBytes(item.Value);
    }
}
