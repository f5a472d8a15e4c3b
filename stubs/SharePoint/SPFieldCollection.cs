// Stand-in for SharePoint's SPFieldCollection: the fields of a list of the site description, each an
// object of its field type's class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SharePointStandIn;

namespace Microsoft.SharePoint
{
    public class SPFieldCollection : IEnumerable<SPField>
    {
        private readonly XElement list;

        internal SPFieldCollection(XElement list)
        {
            this.list = list;
        }

        public SPField this[string internalName] => Element(internalName) is XElement field
            ? (SPField)Activator.CreateInstance(FieldTypes.Class((string)field.Attribute("type")), this, internalName) : null;

        // The list's new object for the field finishes the adding.
        public string Add(SPField field)
        {
            list.Add(new XElement(field.schema));
            this[field.InternalName].OnAdded(SPAddFieldOptions.Default);
            return field.InternalName;
        }

        internal XElement Element(string internalName) => list.Elements("field").FirstOrDefault(field => (string)field.Attribute("name") == internalName);

        public IEnumerator<SPField> GetEnumerator() => list.Elements("field").Select(field => this[(string)field.Attribute("name")]).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
