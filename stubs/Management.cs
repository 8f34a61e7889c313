// Stand-in for System.Management as Reg uses it: WMI, which exists only on Windows. Instances
// are the elements of this machine's file (see HostStore) under <WMI>, named by their class
// (case ignored), with one attribute for each property.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using IISBak.Stubs;

namespace System.Management
{
    public class ManagementClass
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(className);
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string className;

        /// <summary>The class is the word after FROM.</summary>
        public ManagementObjectSearcher(string queryString)
        {
            string[] words = queryString.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < words.Length - 1; i++)
            {
                if (string.Equals(words[i], "from", StringComparison.OrdinalIgnoreCase))
                {
                    className = words[i + 1];
                }
            }
        }

        public ManagementObjectCollection Get()
        {
            return new ManagementObjectCollection(className);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> instances = new List<ManagementObject>();

        internal ManagementObjectCollection(string className)
        {
            foreach (XmlNode node in HostStore.Section(HostStore.Load("localhost"), "WMI").ChildNodes)
            {
                if (node is XmlElement && string.Equals(node.Name, className, StringComparison.OrdinalIgnoreCase))
                {
                    instances.Add(new ManagementObject((XmlElement)node));
                }
            }
        }

        public IEnumerator GetEnumerator()
        {
            return instances.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private readonly XmlElement instance;

        internal ManagementObject(XmlElement instance)
        {
            this.instance = instance;
        }

        public object this[string propertyName]
        {
            get
            {
                // Each value comes back as a string, and a missing one throws ArgumentException;
                // in System.Management a property keeps its CIM type, and a missing one throws
                // ManagementException.
                XmlAttribute value = instance.Attributes[propertyName];
                if (value == null)
                {
                    throw new ArgumentException("Not found: " + propertyName);
                }
                return value.Value;
            }
        }
    }
}
