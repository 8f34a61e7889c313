// Stand-in for System.DirectoryServices as IISBak uses it: ADSI's IIS metabase provider
// (IIS://host/W3SVC/...) and local accounts provider (WinNT://machine,computer), which exist only
// on Windows. Keys live in the host's file (see HostStore): <IIS> and <WinNT> hold <key name class>
// elements, each with <prop name> elements, one for each value. As in the metabase, key and
// property names ignore case, a property that a key doesn't set is read from the nearest key
// above it, and changes and new children reach the file only at CommitChanges.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml;
using IISBak.Stubs;
using IISOle;

namespace System.DirectoryServices
{
    public class DirectoryEntry
    {
        private readonly string provider;
        private readonly string host;
        private readonly List<string> parts = new List<string>();
        private readonly string className;
        private bool isNew;
        private XmlElement element;
        private XmlElement parentElement;
        private PropertyCollection properties;

        public DirectoryEntry()
        {
        }

        public DirectoryEntry(string path)
        {
            int at = path.IndexOf("://");
            provider = path.Substring(0, at);
            string[] pieces = path.Substring(at + 3).Split('/');
            host = pieces[0].Split(',')[0];
            for (int i = 1; i < pieces.Length; i++)
            {
                if (pieces[i] != "")
                {
                    parts.Add(pieces[i]);
                }
            }
        }

        /// <summary>User and password are accepted as given.</summary>
        public DirectoryEntry(string path, string username, string password) : this(path)
        {
        }

        private DirectoryEntry(DirectoryEntry parent, string name, XmlElement element, string className, bool isNew)
        {
            provider = parent.provider;
            host = parent.host;
            parts.AddRange(parent.parts);
            parts.Add(name);
            this.element = element;
            this.className = className;
            this.isNew = isNew;
        }

        public string Name
        {
            get
            {
                if (element != null)
                {
                    return element.GetAttribute("name");
                }
                return parts.Count == 0 ? host : parts[parts.Count - 1];
            }
        }

        public string SchemaClassName
        {
            get { return isNew ? className : Bind().GetAttribute("class"); }
        }

        public DirectoryEntries Children
        {
            get { return new DirectoryEntries(this); }
        }

        public PropertyCollection Properties
        {
            get
            {
                if (properties == null)
                {
                    properties = new PropertyCollection(this);
                }
                return properties;
            }
        }

        public void CommitChanges()
        {
            XmlDocument doc = HostStore.Load(Host());
            XmlElement e;
            if (isNew)
            {
                XmlElement parent = Walk(doc, parts.Count - 1);
                if (HostStore.Child(parent, "key", Name) != null)
                {
                    throw new COMException("Cannot create a file when that file already exists.", unchecked((int)0x800700B7));
                }
                e = doc.CreateElement("key");
                e.SetAttribute("name", Name);
                e.SetAttribute("class", className);
                parent.AppendChild(e);
            }
            else
            {
                e = Walk(doc, parts.Count);
            }
            if (properties != null)
            {
                properties.Save(e);
            }
            HostStore.Save(host, doc);
            element = e;
            isNew = false;
            parentElement = null;
        }

        /// <summary>The two calls that IIS.CreateUser makes on a new account.</summary>
        public object Invoke(string methodName, params object[] args)
        {
            // Only SetPassword and Put are handled, and any other name throws
            // NotSupportedException; the System.DirectoryServices Invoke calls any method of the
            // underlying ADSI object.
            switch (methodName)
            {
                case "SetPassword":
                    Properties["Password"].Value = args[0];
                    return null;
                case "Put":
                    Properties[(string)args[0]].Value = args[1];
                    return null;
                default:
                    throw new NotSupportedException(methodName);
            }
        }

        internal XmlElement Bind()
        {
            if (element == null)
            {
                element = Walk(HostStore.Load(Host()), parts.Count);
            }
            return element;
        }

        /// <summary>The key that properties are read from first: the entry's own, or its parent's while it is new.</summary>
        internal XmlElement Start()
        {
            if (!isNew)
            {
                return Bind();
            }
            if (parentElement == null)
            {
                parentElement = Walk(HostStore.Load(Host()), parts.Count - 1);
            }
            return parentElement;
        }

        internal DirectoryEntry Child(XmlElement e)
        {
            return new DirectoryEntry(this, e.GetAttribute("name"), e, null, false);
        }

        internal DirectoryEntry NewChild(string name, string schemaClassName)
        {
            return new DirectoryEntry(this, name, null, schemaClassName, true);
        }

        private string Host()
        {
            if (provider == null)
            {
                throw new InvalidOperationException("The DirectoryEntry is not bound to a path.");
            }
            return host;
        }

        private XmlElement Walk(XmlDocument doc, int count)
        {
            XmlElement e = HostStore.Section(doc, provider);
            for (int i = 0; i < count; i++)
            {
                e = HostStore.Child(e, "key", parts[i]);
                if (e == null)
                {
                    throw new COMException("The path " + provider + "://" + host + "/" + string.Join("/", parts) + " doesn't exist.", unchecked((int)0x80070003));
                }
            }
            return e;
        }
    }

    public class DirectoryEntries : IEnumerable
    {
        private readonly DirectoryEntry owner;

        internal DirectoryEntries(DirectoryEntry owner)
        {
            this.owner = owner;
        }

        public DirectoryEntry Find(string name, string schemaClassName)
        {
            XmlElement e = HostStore.Child(owner.Bind(), "key", name);
            if (e == null || !string.Equals(e.GetAttribute("class"), schemaClassName, StringComparison.OrdinalIgnoreCase))
            {
                throw new COMException("The system cannot find the path specified: " + name, unchecked((int)0x80070003));
            }
            return owner.Child(e);
        }

        public DirectoryEntry Add(string name, string schemaClassName)
        {
            return owner.NewChild(name, schemaClassName);
        }

        public IEnumerator GetEnumerator()
        {
            List<DirectoryEntry> list = new List<DirectoryEntry>();
            foreach (XmlNode node in owner.Bind().ChildNodes)
            {
                if (node.Name == "key")
                {
                    list.Add(owner.Child((XmlElement)node));
                }
            }
            return list.GetEnumerator();
        }
    }

    public class PropertyCollection
    {
        private readonly DirectoryEntry owner;
        private readonly Dictionary<string, PropertyValueCollection> cache = new Dictionary<string, PropertyValueCollection>(StringComparer.OrdinalIgnoreCase);

        internal PropertyCollection(DirectoryEntry owner)
        {
            this.owner = owner;
        }

        public PropertyValueCollection this[string propertyName]
        {
            get
            {
                PropertyValueCollection values;
                if (!cache.TryGetValue(propertyName, out values))
                {
                    values = new PropertyValueCollection(propertyName, Read(owner.Start(), propertyName));
                    cache.Add(propertyName, values);
                }
                return values;
            }
        }

        /// <summary>A key's values, or those of the nearest key above it that has some.</summary>
        private static List<object> Read(XmlElement start, string propertyName)
        {
            List<object> list = new List<object>();
            for (XmlElement e = start; e != null && e.Name == "key" && list.Count == 0; e = e.ParentNode as XmlElement)
            {
                foreach (XmlElement p in HostStore.Children(e, "prop", propertyName))
                {
                    if (p.HasAttribute("extension"))
                    {
                        MimeMapClass mime = new MimeMapClass();
                        mime.Extension = p.GetAttribute("extension");
                        mime.MimeType = p.InnerText;
                        list.Add(mime);
                    }
                    else
                    {
                        list.Add(p.InnerText);
                    }
                }
            }
            return list;
        }

        internal void Save(XmlElement e)
        {
            foreach (PropertyValueCollection values in cache.Values)
            {
                if (!values.Changed)
                {
                    continue;
                }
                foreach (XmlElement old in HostStore.Children(e, "prop", values.Name))
                {
                    e.RemoveChild(old);
                }
                foreach (object value in values)
                {
                    XmlElement p = e.OwnerDocument.CreateElement("prop");
                    p.SetAttribute("name", values.Name);
                    IISMimeType mime = value as IISMimeType;
                    if (mime != null)
                    {
                        p.SetAttribute("extension", mime.Extension);
                        p.InnerText = mime.MimeType;
                    }
                    else
                    {
                        p.InnerText = value.ToString();
                    }
                    e.AppendChild(p);
                }
                values.Changed = false;
            }
        }
    }

    /// <summary>
    /// A property's values. Setting [0] of a property with no value adds one, as the metabase's
    /// schema default would stand there; setting [i] past the last value of a property that has
    /// some throws. Value is null with no value, the value itself with one, and an object[] with
    /// several.
    /// </summary>
    public class PropertyValueCollection : IEnumerable
    {
        private readonly List<object> values;
        internal readonly string Name;
        internal bool Changed;

        internal PropertyValueCollection(string name, List<object> values)
        {
            Name = name;
            this.values = values;
        }

        public object this[int index]
        {
            get { return values[index]; }
            set
            {
                Changed = true;
                if (index < values.Count)
                {
                    values[index] = value;
                }
                else if (index == 0)
                {
                    // In System.DirectoryServices, setting an index at or past Count throws
                    // ArgumentOutOfRangeException even when the index is 0.
                    values.Add(value);
                }
                else
                {
                    throw new ArgumentOutOfRangeException("index");
                }
            }
        }

        public object Value
        {
            get
            {
                if (values.Count == 0)
                {
                    return null;
                }
                return values.Count == 1 ? values[0] : values.ToArray();
            }
            set
            {
                Changed = true;
                values.Clear();
                if (value != null)
                {
                    values.Add(value);
                }
            }
        }

        public void Clear()
        {
            Changed = true;
            values.Clear();
        }

        public int Add(object value)
        {
            Changed = true;
            values.Add(value);
            return values.Count - 1;
        }

        public IEnumerator GetEnumerator()
        {
            return values.GetEnumerator();
        }
    }
}
