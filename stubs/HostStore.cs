// Stand-in: the state of the Windows hosts that the stand-ins of this folder serve.
// Each host is one XML file in one folder: hosts/ beside the program, or the folder that the
// environment variable IISBAK_HOSTS names. An empty name, "localhost" and this machine's name
// all mean localhost.xml. A host with no file can't be reached.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace IISBak.Stubs
{
    internal static class HostStore
    {
        public static string FileOf(string host)
        {
            if (host == null || host == "" || string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)
                || string.Equals(host, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
            {
                host = "localhost";
            }
            string folder = Environment.GetEnvironmentVariable("IISBAK_HOSTS");
            if (folder == null || folder == "")
            {
                folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hosts");
            }
            string file = Path.Combine(folder, host + ".xml");
            if (!File.Exists(file))
            {
                throw new COMException("The server " + host + " can't be reached (no " + file + ").", unchecked((int)0x800706BA));
            }
            return file;
        }

        public static XmlDocument Load(string host)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FileOf(host));
            return doc;
        }

        public static void Save(string host, XmlDocument doc)
        {
            doc.Save(FileOf(host));
        }

        /// <summary>The top element of one part of a host's state (IIS, WinNT, Security, WMI), made when missing.</summary>
        public static XmlElement Section(XmlDocument doc, string name)
        {
            XmlElement section = doc.DocumentElement[name];
            if (section == null)
            {
                section = doc.CreateElement(name);
                doc.DocumentElement.AppendChild(section);
            }
            return section;
        }

        /// <summary>The child elements of this kind whose attribute "name" matches, ignoring case.</summary>
        public static List<XmlElement> Children(XmlElement parent, string kind, string name)
        {
            List<XmlElement> list = new List<XmlElement>();
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement e = node as XmlElement;
                if (e != null && e.Name == kind && string.Equals(e.GetAttribute("name"), name, StringComparison.OrdinalIgnoreCase))
                {
                    list.Add(e);
                }
            }
            return list;
        }

        /// <summary>The first of those, or null.</summary>
        public static XmlElement Child(XmlElement parent, string kind, string name)
        {
            List<XmlElement> list = Children(parent, kind, name);
            return list.Count == 0 ? null : list[0];
        }
    }
}
