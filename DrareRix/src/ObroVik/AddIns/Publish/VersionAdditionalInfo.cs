/*
 * Models an XML document made of a named root, one product, a list of versions and, per version, a
 * message with update text, links and prerequisite URLs, and moves it between files, strings and
 * objects with XmlSerializer. Parent links are marked XmlIgnore and are never stored. After
 * loading, CheckForDeserializationCallbacks must walk the graph so that Product and Version
 * rebuild those links through IDeserializationCallback. New versions take their message from a
 * template, and template strings with exactly one brace slot get the version or the archive file
 * name filled in. MinNetFramework holds a separate set of placeholder settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Reflection;
using System.Linq;
using System.Collections;
using System.Xml;

namespace ObroVik.AddIns.Publish
{
    /// <summary>
    /// Type-agnostic XML helpers: the file pair repeats the steps of VersionAdditionalInfo's own
    /// SaveToFile and GetFromFile for any serializable object.
    /// </summary>
    public class ReadWriteSerializeHelper
    {
        internal static void SaveToFile(string filePath, bool overwrite, Object sender)
        {
			// With overwrite, an existing file is deleted and then recreated. Without overwrite
			// this check does nothing, and the open mode below decides the outcome.
			if (File.Exists(filePath))
			{
				if (overwrite)
				{
					File.Delete(filePath);
				}
			}

			// Mapping the empty prefix to the empty namespace stops the serializer from adding its
			// default xsi and xsd declarations to the root element.
			XmlSerializerNamespaces serializerNamespaces = new XmlSerializerNamespaces();
			serializerNamespaces.Add(string.Empty, string.Empty);

			// The serializer is built from the runtime type, so a derived object is written with
			// its own members and root name.
			XmlSerializer serializer = new XmlSerializer(sender.GetType());
			// Without overwrite an existing file is kept: CreateNew throws IOException.
			using (TextWriter writer = new StreamWriter(new FileStream(filePath, overwrite ? FileMode.Create : FileMode.CreateNew)))
			{
				serializer.Serialize(writer, sender, serializerNamespaces);
			}
        }

        /// <summary>
        /// The caller casts the returned object to the requested type. An absent file raises
        /// FileNotFoundException carrying the path.
        /// </summary>
        internal static Object GetFromFile(string filePath, Type type)
        {
			if (!File.Exists(filePath))
			{
				throw new FileNotFoundException(filePath);
			}

			XmlSerializer serializer = new XmlSerializer(type);
			StreamReader stream = new StreamReader(filePath);
			try
			{
				// A null resolver means that DTDs or external entities referenced by the XML are
				// not fetched.
				using (XmlReader xmlReader = XmlReader.Create(stream, new XmlReaderSettings { XmlResolver = null }))
				{
					object retVal = serializer.Deserialize(xmlReader);
					return retVal;
				}
			}
			finally
			{
				// An XmlReader created over a stream leaves that stream open by default, so the
				// StreamReader is closed here, even when deserialization throws.
				stream.Close();
			}
        }

        /// <summary>
        /// XmlSerializer never calls IDeserializationCallback, so this walk must run after loading
        /// to restore the parent links. It invokes the object's callback, then recurses into each
        /// public property not marked XmlIgnore, and a null value ends a branch.
        /// </summary>
        public static void CheckForDeserializationCallbacks(Object deserializedObject)
        {
            if (deserializedObject == null)
            {
                return;
            }
            // The callback runs before the children are visited. Product sets each Version.Parent
            // first, and the recursion then reaches each Version, whose callback sets
            // Message.ParentVersion.
            IDeserializationCallback iDC = deserializedObject as IDeserializationCallback;
            if (iDC != null)
            {
                iDC.OnDeserialization(deserializedObject);
            }
            // Skipping XmlIgnore properties also skips the Parent and ParentVersion
            // back-references, which would otherwise lead the walk back up the tree and around
            // again without end.
            var props = from prop in deserializedObject.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                        where !Attribute.IsDefined(prop, typeof(XmlIgnoreAttribute))
                        select prop;
            foreach (var prop in props)
            {
                // GetInterface is given the generic definition's full name, so a List<Version>
                // matches and its items are visited one by one instead of the list object itself.
                if (prop.PropertyType.GetInterface(typeof(IEnumerable<>).FullName) != null)
                {
                    IEnumerable ie = prop.GetValue(deserializedObject, null) as IEnumerable;
                    if (ie != null)
                    {
                        foreach (Object el in ie)
                        {
                            CheckForDeserializationCallbacks(el);
                        }
                    }
                }
                else
                {
                    CheckForDeserializationCallbacks(prop.GetValue(deserializedObject, null));
                }
            }
        }

        /// <summary>
        /// Parses an in-memory string the same way GetFromFile parses a file. Both readers are
        /// disposed when the using block ends, and the caller casts the result.
        /// </summary>
        public static Object GetFromString(string xmlData, Type type)
        {
            XmlSerializer serializer = new XmlSerializer(type);
            object retVal;
            using (TextReader reader = new StringReader(xmlData))
            using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { XmlResolver = null }))
            {
                retVal = serializer.Deserialize(xmlReader);
            }
            return retVal;
        }
    }

    /// <summary>
    /// Root application element with a name attribute and one product child, written with no
    /// namespace.
    /// </summary>
    [Serializable, XmlRoot("application", Namespace = "", IsNullable = false)]
    public class VersionAdditionalInfo
    {
        /// <summary>
        /// Defaults the name and product so that a fresh instance serializes with both. The product
        /// is built with its parameterless constructor, so its Parent stays unset here.
        /// </summary>
        public VersionAdditionalInfo()
        {
            Product = new Product();
            this.Name = "excel-ultimate-suite-loader";
        }
		
		[XmlAttribute("name")]
		public string Name { get; set; }
		
        [XmlElement("product")]
        public Product Product { get; set; }

        /// <summary>
        /// The same write steps as ReadWriteSerializeHelper.SaveToFile, fixed to this instance's
        /// type.
        /// </summary>
        internal void SaveToFile(string filePath, bool overwrite)
        {
            if (File.Exists(filePath))
            {
                if (overwrite)
                {
                    File.Delete(filePath);
                }
            }

            XmlSerializerNamespaces serializerNamespaces = new XmlSerializerNamespaces();
            serializerNamespaces.Add(string.Empty, string.Empty);

            XmlSerializer serializer = new XmlSerializer(this.GetType());
            using (TextWriter writer = new StreamWriter(new FileStream(filePath, overwrite ? FileMode.Create : FileMode.CreateNew)))
            {
                serializer.Serialize(writer, this, serializerNamespaces);
            }
        }

        /// <summary>
        /// Typed counterpart of ReadWriteSerializeHelper.GetFromFile. The result has no parent
        /// links until CheckForDeserializationCallbacks runs on it.
        /// </summary>
        internal static VersionAdditionalInfo GetFromFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                throw new FileNotFoundException(filePath);
            }

            XmlSerializer serializer = new XmlSerializer(typeof(VersionAdditionalInfo));
            StreamReader stream = new StreamReader(filePath);
            try
            {
                using (XmlReader xmlReader = XmlReader.Create(stream, new XmlReaderSettings { XmlResolver = null }))
                {
                    VersionAdditionalInfo retVal = (VersionAdditionalInfo)serializer.Deserialize(xmlReader);
                    return retVal;
                }
            }
            finally
            {
                stream.Close();
            }
        }
    }	

    [XmlRoot("product", Namespace = "", IsNullable = false)]
    public class Product : IDeserializationCallback
    {
        /// <summary>
        /// Both constructors start with an empty version list and the same default language string.
        /// Only the second one records the owning root.
        /// </summary>
        public Product()
        {
            Versions = new List<Version>();
			Language="1033";
        }

        public Product(VersionAdditionalInfo parent)
        {
            Versions = new List<Version>();
			Language="1033";
            Parent = parent;
        }

        [XmlAttribute("language")]
        public string Language { get; set; }

        /// <summary>
        /// Each item is written as a repeated version element directly under product, with no
        /// wrapping list element.
        /// </summary>
        [XmlElement("version")]
        public List<Version> Versions { get; set; }

        #region IDeserializationCallback Members
        /// <summary>
        /// Relinks each loaded version to this product. It relies on Versions being non-null, which
        /// the constructor ensures even when the XML holds no versions.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            foreach (Version item in Versions)
            {
                item.Parent = this;
            }
        }
        #endregion

        [XmlIgnore]
        public VersionAdditionalInfo Parent { get; set; }
    }


    [XmlRoot("version", Namespace = "", IsNullable = false)]
    public class Version : IDeserializationCallback
    {
        /// <summary>
        /// Release defaults to true. The message gets a back-reference to this version so that
        /// UpdateByTemplate can write the version's URLs.
        /// </summary>
        public Version()
        {
            Release = true;
            Message = new Message(this);
        }

        /// <summary>
        /// Chains to this() so that the message exists before it is filled. With a template, the
        /// message copies and formats the template. Without one, CreateDefault builds stock text
        /// and waits for console input. Parent is set last.
        /// </summary>
        public Version(Product parent, string version, string loaderUrl, string msiUrl, string prerequisitesExeUrl, string prerequisitesMsiUrl, string loaderFileName, string msiFileName, string zipName, ObroVik.AddIns.Publish.Message templateMessage)
        : this()
        {
            this.Name = version;
            this.LoaderFileName = loaderFileName;
            this.MsiFileName = msiFileName;
            this.MsiUrl = msiUrl;
			this.LoaderUrl = loaderUrl;

			if (templateMessage != null)
			{
				// Passes this.MsiUrl and this.LoaderUrl, so UpdateByTemplate writes the same
				// values back onto this version.
				this.Message.UpdateByTemplate(templateMessage, version, this.MsiUrl, prerequisitesExeUrl, prerequisitesMsiUrl, this.LoaderUrl, zipName);
			}
			else
			{
				this.Message.CreateDefault(version, zipName);
			}
			
            Parent = parent;
        }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("loaderfilename")]
        public string LoaderFileName { get; set; }

        [XmlAttribute("msifilename")]
        public string MsiFileName { get; set; }

        [XmlAttribute("msiurl")]
        public string MsiUrl { get; set; }

        [XmlAttribute("release")]
        public bool Release { get; set; }

        [XmlAttribute("loaderurl")]
        public string LoaderUrl { get; set; }

        [XmlElement("message")]
        public Message Message { get; set; }

		[XmlAttribute("updateurl")]
		public string UpdateUrl { get; set; }
    
        #region IDeserializationCallback Members
        /// <summary>
        /// Rebinds the message, whether built by the constructor or read from XML, to this version
        /// after loading.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            Message.ParentVersion = this;
        }
        #endregion

        [XmlIgnore]
        public Product Parent { get; set; }
    }

    [XmlRoot("message", Namespace = "", IsNullable = false)]
    public class Message
    {
        /// <summary>
        /// Bracketed placeholder values. Three of them contain {0}, so ParamsCount finds one slot
        /// in each. The defaults show the link page and do not update when OK is clicked.
        /// </summary>
        public Message()
        {
            AddinCode = "[AddinCode]";
            AddinName = "[AddinName]";
            LoaderFileName = "[LoaderFileName]";
            MsiFileName = "[MsiFileName]";
            UserLinkMessage = "[UserLinkMessage {0}]";
            UserNoteMessage = "[UserNoteMessage {0}]";
            UpdateLinkPage = "[UpdateLinkPage]";
            UpdateLinkFile = "[UpdateLinkFile {0}]";
            UpdateWhenOkClicked = false;
            UseLinkPageAsDefault = true;
			PrerequisitesSetup = new PrerequisitesSetup();
        }

        public Message(Version parentVersion)
        : this()
        {
            ParentVersion = parentVersion;
        }

        public Message(Templates parentTemplates)
        : this()
        {
            ParentTemplates = parentTemplates;
        }

        [XmlAttribute("addincode")]
        public string AddinCode { get; set; }

        [XmlAttribute("addinname")]
        public string AddinName { get; set; }

        [XmlAttribute("loaderfilename")]
        public string LoaderFileName { get; set; }

        [XmlAttribute("msifilename")]
        public string MsiFileName { get; set; }


        /// <summary>
        /// Properties without XmlAttribute are written as child elements of message, named after
        /// the property.
        /// </summary>
        public string UserLinkMessage { get; set; }
        public string UserNoteMessage { get; set; }
        public string UpdateLinkPage { get; set; }
        public string UpdateLinkFile { get; set; }
        public bool UseLinkPageAsDefault { get; set; }
        public bool UpdateWhenOkClicked { get; set; }
		public PrerequisitesSetup PrerequisitesSetup { get; set; }
		
        /// <summary>
        /// Replaces the link and note texts, resets both flags and the prerequisites, then prints a
        /// warning naming AddinCode and blocks until Enter is read from the console.
        /// </summary>
        public void CreateDefault(string version, string zipName)
        {
            UserLinkMessage 		= string.Format("Ultimate Suite {0} is now available.", version);
            UserNoteMessage 		= string.Empty;
            // The query string holds plain ampersands; the serializer writes them as &amp;.
            UpdateLinkPage 			= string.Format(@"https://downloads.example/downloads/excel-collection.php?r1=download-update&r2=xl-suite&r3=check-update");
            // Only the file name of zipName is used: for example, "out\pkg.zip" puts "pkg.zip" at
            // the end of the link.
            UpdateLinkFile 			= string.Format(@"https://downloads.example/downloads/{0}", Path.GetFileName(zipName));
            UpdateWhenOkClicked 	= false;
            UseLinkPageAsDefault 	= true;
			PrerequisitesSetup 		= new PrerequisitesSetup();
            Console.WriteLine("Warning! Message is created by default. " + AddinCode);
			Console.WriteLine("Press Enter to continue ...");
			Console.ReadLine();
        }

        /// <summary>
        /// Counts brace pairs with a lazy regex: "{0}{1}" gives 2, "{0}" gives 1, and text without
        /// braces gives 0. A null string makes Regex.Matches throw.
        /// </summary>
        private int ParamsCount(string s)
        {
            string pattern = @"{(.*?)}";
            var coll = System.Text.RegularExpressions.Regex.Matches(s, pattern);
            int retVal = coll.Count;
            return retVal;
        }

        /// <summary>
        /// Copies the template's text and flags into this message, formatting the three texts that
        /// may hold a slot, then writes both URLs onto ParentVersion. ParentVersion must be set,
        /// and the template's strings must be non-null, LoaderFileName included, since its Length
        /// is read.
        /// </summary>
        public void UpdateByTemplate(Message template, string version, string msiUrl, string prerequisitesExeUrl, string prerequisitesMsiUrl, string loaderUrl, string zipName)
        {
            AddinCode = template.AddinCode;
            // For example, "[UserLinkMessage {0}]" with version "2.1" gives "[UserLinkMessage
            // 2.1]". A template with two slots, or with none, is kept verbatim.
            UserLinkMessage 		= ParamsCount(template.UserLinkMessage) == 1 ? string.Format(template.UserLinkMessage, version) : template.UserLinkMessage;
            UserNoteMessage 		= ParamsCount(template.UserNoteMessage) == 1 ? string.Format(template.UserNoteMessage, version) : template.UserNoteMessage;
            UpdateLinkPage 			= template.UpdateLinkPage;
            MsiFileName 			= template.MsiFileName;
            UpdateLinkFile 			= ParamsCount(template.UpdateLinkFile) == 1 ? string.Format(template.UpdateLinkFile, Path.GetFileName(zipName)) : template.UpdateLinkFile;
            ParentVersion.LoaderUrl = loaderUrl;
            ParentVersion.MsiUrl 	= msiUrl;
			int iLen 				= template.LoaderFileName.Length; 

            // A flag that differs from the template is overwritten and reported on the console.
            // Equal values are left without output.
            if (UpdateWhenOkClicked != template.UpdateWhenOkClicked)
            {
                UpdateWhenOkClicked = template.UpdateWhenOkClicked;
                Console.WriteLine("Warning! UpdateWhenOkClicked updated");
            }

            if (UseLinkPageAsDefault != template.UseLinkPageAsDefault)
            {
                UseLinkPageAsDefault = template.UseLinkPageAsDefault;
                Console.WriteLine("Warning! UseLinkPageAsDefault updated");
            }

			// The template's prerequisites are copied and then both URLs are replaced by the
			// arguments. Without template prerequisites, the existing ones stay and only a warning
			// is printed.
			if (template.PrerequisitesSetup != null)
			{
				this.PrerequisitesSetup.CopyFrom(template.PrerequisitesSetup);
				this.PrerequisitesSetup.ExeUrl = prerequisitesExeUrl;
				this.PrerequisitesSetup.MsiUrl = prerequisitesMsiUrl;
			}
			else
			{
                Console.WriteLine("Warning !!! template.PrerequisitesSetup = null");
			}
        }

        [XmlIgnore]
        public Version ParentVersion { get; set; }

        [XmlIgnore]
        public Templates ParentTemplates { get; set; }

        /// <summary>
        /// Copies every field except the parent links. The prerequisites are copied into this
        /// message's existing object, so the two messages keep separate PrerequisitesSetup
        /// instances, and neither may be null.
        /// </summary>
        public void CopyFrom(Message fromMessage)
        {
			this.AddinCode = fromMessage.AddinCode;
			this.AddinName = fromMessage.AddinName;
			this.LoaderFileName = fromMessage.LoaderFileName;
            this.MsiFileName = fromMessage.MsiFileName;
            this.UserLinkMessage = fromMessage.UserLinkMessage;
            this.UserNoteMessage = fromMessage.UserNoteMessage;
            this.UpdateLinkPage = fromMessage.UpdateLinkPage;
            this.UpdateLinkFile = fromMessage.UpdateLinkFile;
            this.UpdateWhenOkClicked = fromMessage.UpdateWhenOkClicked;
            this.UseLinkPageAsDefault = fromMessage.UseLinkPageAsDefault;
			this.PrerequisitesSetup.CopyFrom(fromMessage.PrerequisitesSetup);
        }
    }

    /// <summary>
    /// A pair of prerequisite URLs. CopyFrom copies both values, and the deserialization callback
    /// does nothing.
    /// </summary>
    public class PrerequisitesSetup : IDeserializationCallback
    {
        public string ExeUrl { get; set; }
        public string MsiUrl { get; set; }

        public void CopyFrom(PrerequisitesSetup prerequisitesSetup)
        {
            this.ExeUrl = prerequisitesSetup.ExeUrl;
            this.MsiUrl = prerequisitesSetup.MsiUrl;
        }

        #region IDeserializationCallback Members

        void IDeserializationCallback.OnDeserialization(object sender)
        {
        }
        #endregion
    }

    /// <summary>
    /// Five string settings that start as bracketed placeholders. CopyFrom copies all five, and the
    /// deserialization callback does nothing.
    /// </summary>
    public class MinNetFramework : IDeserializationCallback
    {
        private string _displayName = string.Empty;

        public MinNetFramework()
        {
            DisplayName = "[DisplayName]";
            CheckRegistryKey = "[CheckRegistryKey]";
            CheckRegistryValue = "[CheckRegistryValue]";
            MinVersion = "[MinVersion]";
            LinkToBootstrapper = "[LinkToBootstrapper]";
        }

        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }

        public string CheckRegistryKey { get; set; }

        public string CheckRegistryValue { get; set; }

        public string MinVersion { get; set; }

        public string LinkToBootstrapper { get; set; }

        public void CopyFrom(MinNetFramework fromMinNetFramework)
        {
            this.DisplayName = fromMinNetFramework.DisplayName;
            this.CheckRegistryKey = fromMinNetFramework.CheckRegistryKey;
            this.CheckRegistryValue = fromMinNetFramework.CheckRegistryValue;
            this.MinVersion = fromMinNetFramework.MinVersion;
            this.LinkToBootstrapper = fromMinNetFramework.LinkToBootstrapper;
        }
        #region IDeserializationCallback Members

        void IDeserializationCallback.OnDeserialization(object sender)
        {
        }
        #endregion

        /// <summary>
        /// Returns true in every case without reading any setting.
        /// </summary>
        public bool Check()
        {
            return true;
        }
    }
}
