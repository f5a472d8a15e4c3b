// Stand-in for SharePoint's SPFileCollection: the files of a list's folder. A file added becomes a new
// item of the list in the site description, for as long as the site runs.
using System.Text;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public class SPFileCollection
    {
        private readonly XElement list;

        internal SPFileCollection(XElement list)
        {
            this.list = list;
        }

        public SPFile Add(string urlOfFile, byte[] file)
        {
            XElement item = SPList.NewItem(list);
            item.Add(new XAttribute("name", urlOfFile), Encoding.UTF8.GetString(file));
            return new SPFile(item);
        }
    }
}
