/*
 * Makes a generic dictionary XML-serializable by writing each entry as an item element holding a
 * key element and a value element, each filled by an XmlSerializer for its type. ReadXml reads the
 * same layout back, starting on the dictionary's own element and consuming through its end tag.
 * Entries are added to the current contents.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
namespace AddIns.Templates.Statistic
{
    /// <summary>
    /// Класс - Сериалайзер для Dictionary.
    /// Правда нашёл в интернете, решение пригодится в будущем
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    [XmlRoot("dictionary")]
    public class SerializableDictionary<TKey, TValue>
        : System.Collections.Generic.Dictionary<TKey, TValue>, IXmlSerializable
    {
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Existing entries are kept, and entries are added with Add, so a key already present or
        /// repeated in the XML throws ArgumentException.
        /// </summary>
        public void ReadXml(System.Xml.XmlReader reader)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
            XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
            // IsEmptyElement must be read before Read moves past the tag; a self-closing
            // dictionary element has no end tag to consume.
            bool wasEmpty = reader.IsEmptyElement;
            reader.Read();
            if (wasEmpty)
            {
                return;
            }
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
            {
                reader.ReadStartElement("item");
                reader.ReadStartElement("key");
                TKey key = (TKey)keySerializer.Deserialize(reader);
                reader.ReadEndElement();
                reader.ReadStartElement("value");
                TValue value = (TValue)valueSerializer.Deserialize(reader);
                reader.ReadEndElement();
                this.Add(key, value);
                // Skips whitespace between the value's end tag and the item's end tag.
                reader.MoveToContent();
                reader.ReadEndElement();
            }
            // The dictionary's own end tag, so the members after it read from the right place.
            reader.ReadEndElement();
        }

        /// <summary>
        /// The caller writes the dictionary's own start and end tags; only the item elements are
        /// written here, in Keys order.
        /// </summary>
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
          XmlSerializer valueSerializer =     new XmlSerializer(typeof(TValue));

            // An empty prefix mapped to the empty namespace keeps XmlSerializer from adding its
            // default xsi and xsd declarations to each value.
            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            ns.Add(string.Empty, string.Empty);

            foreach (TKey key in this.Keys)
            {
                writer.WriteStartElement("item", string.Empty);
                writer.WriteStartElement("key", string.Empty);
                keySerializer.Serialize(writer, key);
                writer.WriteEndElement();
                writer.WriteStartElement("value", string.Empty);
                TValue value = this[key];
                valueSerializer.Serialize(writer, value, ns);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

    }
}
