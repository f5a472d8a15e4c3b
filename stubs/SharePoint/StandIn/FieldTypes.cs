// Does SharePoint's part for field types on the stand-in site: reads the field type definitions that the
// parts deploy to the site's XML folder (fldtypes*.xml files) and gives a type's settings.
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Linq;

namespace SharePointStandIn
{
    internal static class FieldTypes
    {
        private static readonly XElement[] types = Directory.GetFiles(HttpRuntime.AppDomainAppPath + "XML", "fldtypes*.xml")
            .SelectMany(file => XDocument.Load(file).Root.Elements("FieldType")).ToArray();

        // The value of the setting (FieldTypeClass, FieldEditorUserControl, ...) of the field type of this name.
        internal static string Setting(string typeName, string setting) => types
            .First(type => Value(type, "TypeName") == typeName).Elements("Field")
            .First(field => (string)field.Attribute("Name") == setting).Value;

        internal static Type Class(string typeName) => Type.GetType(Setting(typeName, "FieldTypeClass"), true);

        private static string Value(XElement type, string name) => (string)type.Elements("Field").FirstOrDefault(field => (string)field.Attribute("Name") == name);
    }
}
