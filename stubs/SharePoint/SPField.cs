// Stand-in for SharePoint's SPField: a copy of a field element of a list of the site description, with its
// custom properties (name, .NET type, value); Update writes it back.
using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Microsoft.SharePoint.WebControls;

namespace Microsoft.SharePoint
{
    public class SPField
    {
        private readonly SPFieldCollection fields;
        internal readonly XElement schema;

        public SPField(SPFieldCollection fields, string fieldName)
        {
            this.fields = fields;
            schema = new XElement(fields.Element(fieldName));
        }

        // A new field, named after its display name.
        public SPField(SPFieldCollection fields, string typeName, string displayName)
        {
            this.fields = fields;
            // The internal name is set here, from the whole encoded display name with no length
            // limit, unlike SharePoint, which cuts internal names to 32 characters.
            schema = new XElement("field", new XAttribute("name", XmlConvert.EncodeName(displayName)),
                new XAttribute("type", typeName), new XAttribute("title", displayName));
        }

        public string InternalName => (string)schema.Attribute("name");

        public string Title => (string)schema.Attribute("title");

        public string TypeAsString => (string)schema.Attribute("type");

        // Given by the parts' field types.
        public virtual BaseFieldControl FieldRenderingControl => null;

        public object GetCustomProperty(string propertyName)
        {
            XElement property = Property(propertyName);
            return property == null ? null : Convert.ChangeType(property.Value,
                Type.GetType((string)property.Attribute("type")), CultureInfo.InvariantCulture);
        }

        public void SetCustomProperty(string propertyName, object propertyValue)
        {
            Property(propertyName)?.Remove();
            if (propertyValue != null)
                schema.Add(new XElement("property", new XAttribute("name", propertyName),
                    new XAttribute("type", propertyValue.GetType()), Convert.ToString(propertyValue, CultureInfo.InvariantCulture)));
        }

        public virtual void OnAdded(SPAddFieldOptions op)
        {
        }

        public virtual void Update()
        {
            fields.Element(InternalName).ReplaceWith(new XElement(schema));
        }

        private XElement Property(string name) => schema.Elements("property").FirstOrDefault(property => (string)property.Attribute("name") == name);
    }
}
