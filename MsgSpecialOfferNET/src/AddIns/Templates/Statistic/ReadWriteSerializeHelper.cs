/*
 * Reads and writes objects as XML with XmlSerializer, to and from files or from strings. It can
 * also walk a deserialized object graph to run IDeserializationCallback hooks, which XmlSerializer
 * does not call itself.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace AddIns.Templates.Statistic {
    public class ReadWriteSerializeHelper {
        internal static void SaveToFile(string filePath, bool overwrite, object sender) {
            // With overwrite, an existing file is removed and FileMode.Create is used. Without it,
            // FileMode.CreateNew throws IOException when the file already exists.
            if (File.Exists(filePath) && overwrite) {
                File.Delete(filePath);
            }

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
            // Mapping an empty prefix to an empty namespace stops the serializer from adding xsi
            // and xsd declarations to the root element.
            ns.Add("", "");
            // The serializer is built from the runtime type, so a subclass instance is written
            // under its own element name.
            XmlSerializer mySerializer = new XmlSerializer(sender.GetType());
            using (TextWriter writer = new StreamWriter(new FileStream(filePath, overwrite ? FileMode.Create : FileMode.CreateNew))) {
                mySerializer.Serialize(writer, sender, ns);
            }
        }

        internal static object GetFromFile(string filePath, Type type) {
            // A missing file yields a new instance from the type's parameterless constructor
            // instead of an error.
            if (!File.Exists(filePath)) {
                return Activator.CreateInstance(type);
            }

            XmlSerializer xs = new XmlSerializer(type);

            StreamReader reader = new StreamReader(filePath);

            // The reader is closed whether Deserialize succeeds or throws; an exception still
            // propagates to the caller.
            try {
                object obj = xs.Deserialize(reader);

                return obj;
            }
            finally {
                reader.Close();
            }
        }

        public static void CheckForDeserializationCallbacks(object deserializedObject) {
            if (deserializedObject == null) {
                return;
            }
            // The callback runs on the parent before any of its properties are visited.
            if (deserializedObject is IDeserializationCallback) {
                ((IDeserializationCallback)deserializedObject).OnDeserialization(
                    deserializedObject);
            }

            // Properties marked XmlIgnore are skipped, matching what XmlSerializer leaves unset.
            var properties = deserializedObject.GetType().GetProperties(
                BindingFlags.Public | 
                BindingFlags.Instance).Where(
                    prop => !Attribute.IsDefined(prop, typeof(XmlIgnoreAttribute)));

            foreach (var property in properties) {
                // Any type that implements IEnumerable<T>, string included, is walked item by
                // item; other values are walked as single objects. No set of visited objects is
                // kept.
                if (property.PropertyType.GetInterface(
                    typeof(System.Collections.Generic.IEnumerable<>).FullName) != null) {
                    var enumerable = property.GetValue(deserializedObject, null) 
                        as IEnumerable;
                    if (enumerable != null) {
                        foreach (object item in enumerable) {
                            ReadWriteSerializeHelper
                                .CheckForDeserializationCallbacks(item);
                        }
                    }

                }
                else {
                    ReadWriteSerializeHelper.CheckForDeserializationCallbacks(
                        property.GetValue(deserializedObject, null));
                }
            }
        }

        public static object GetFromString(string xmlData, Type type) {
            var xs = new XmlSerializer(type);
            object obj;
            using (TextReader tr = new StringReader(xmlData)) {
                obj = xs.Deserialize(tr);
            }

            return obj;
        }
    }
}
