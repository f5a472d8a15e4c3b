// Does SharePoint's part for field types on the stand-in site: their definitions, deployed to XML/fldtypes*.xml.
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using System.Xml.XPath;

namespace SharePointStandIn
{
    internal static class FieldTypes
    {
        internal static string Setting(string typeName, string setting) => Directory.GetFiles(HttpRuntime.AppDomainAppPath + "XML", "fldtypes*.xml")
            .Select(file => (string)XDocument.Load(file).XPathSelectElement($"//FieldType[Field[@Name='TypeName']='{typeName}']/Field[@Name='{setting}']"))
            .First(value => value != null);

        internal static Type Class(string typeName) => Type.GetType(Setting(typeName, "FieldTypeClass"), true);
    }
}
