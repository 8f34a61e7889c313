// Stand-in for Microsoft.Win32.Security, the wrapper of NTFS security that IIS.SetDIR_DACL uses,
// which works only on Windows. A folder's or a file's DACL is kept in this machine's file (see
// HostStore) under <Security>, as <dacl path> with one <ace account access flags> for each entry;
// a path with none has an empty DACL. A Sid resolves only an account of this machine's <WinNT>.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using IISBak.Stubs;

namespace Microsoft.Win32.Security
{
    [Flags]
    public enum AccessType : uint
    {
        GENERIC_EXECUTE = 0x20000000,
        GENERIC_READ = 0x80000000
    }

    [Flags]
    public enum AceFlags : byte
    {
        OBJECT_INHERIT_ACE = 0x1,
        CONTAINER_INHERIT_ACE = 0x2
    }

    [Flags]
    public enum SECURITY_INFORMATION : uint
    {
        DACL_SECURITY_INFORMATION = 0x4
    }

    public class Sid
    {
        internal readonly string AccountName;

        public Sid(string accountName)
        {
            XmlElement accounts = HostStore.Section(HostStore.Load("localhost"), "WinNT");
            XmlElement account = HostStore.Child(accounts, "key", accountName);
            if (account == null || account.GetAttribute("class") != "user")
            {
                throw new Win32Exception(1332, "No mapping between account names and security IDs was done: " + accountName);
            }
            AccountName = account.GetAttribute("name");
        }
    }

    public class AceAccessAllowed
    {
        internal readonly string AccountName;
        internal readonly AccessType Access;
        internal readonly AceFlags Flags;

        public AceAccessAllowed(Sid sid, AccessType access, AceFlags flags) : this(sid.AccountName, access, flags)
        {
        }

        internal AceAccessAllowed(string accountName, AccessType access, AceFlags flags)
        {
            AccountName = accountName;
            Access = access;
            Flags = flags;
        }
    }

    public class Dacl
    {
        internal readonly List<AceAccessAllowed> Aces = new List<AceAccessAllowed>();

        public void AddAce(AceAccessAllowed ace)
        {
            Aces.Add(ace);
        }
    }

    public class SecurityDescriptor
    {
        private Dacl dacl = new Dacl();

        public Dacl Dacl
        {
            get { return dacl; }
        }

        /// <summary>
        /// secInfo is ignored, and the path need not exist: an unknown path gives an empty DACL.
        /// The Windows call reads only the parts that secInfo names, and fails for a path that does
        /// not exist.
        /// </summary>
        public static SecurityDescriptor GetFileSecurity(string fileName, SECURITY_INFORMATION secInfo)
        {
            SecurityDescriptor sd = new SecurityDescriptor();
            XmlElement saved = Find(HostStore.Load("localhost"), fileName);
            if (saved != null)
            {
                foreach (XmlElement a in saved.SelectNodes("ace"))
                {
                    sd.dacl.AddAce(new AceAccessAllowed(a.GetAttribute("account"),
                        (AccessType)Enum.Parse(typeof(AccessType), a.GetAttribute("access")),
                        (AceFlags)Enum.Parse(typeof(AceFlags), a.GetAttribute("flags"))));
                }
            }
            return sd;
        }

        /// <summary>Takes a copy of the given DACL, in place of this descriptor's own.</summary>
        public void SetDacl(Dacl newDacl)
        {
            dacl = new Dacl();
            dacl.Aces.AddRange(newDacl.Aces);
        }

        /// <summary>
        /// secInfo is ignored and the path is never checked, so a DACL can be stored for a file
        /// that does not exist. Windows writes only the parts named by secInfo, and only on an
        /// existing file or folder.
        /// </summary>
        public void SetFileSecurity(string fileName, SECURITY_INFORMATION secInfo)
        {
            XmlDocument doc = HostStore.Load("localhost");
            XmlElement saved = Find(doc, fileName);
            if (saved != null)
            {
                saved.ParentNode.RemoveChild(saved);
            }
            saved = doc.CreateElement("dacl");
            saved.SetAttribute("path", Path.GetFullPath(fileName));
            HostStore.Section(doc, "Security").AppendChild(saved);
            foreach (AceAccessAllowed ace in dacl.Aces)
            {
                XmlElement a = doc.CreateElement("ace");
                a.SetAttribute("account", ace.AccountName);
                a.SetAttribute("access", ace.Access.ToString());
                a.SetAttribute("flags", ace.Flags.ToString());
                saved.AppendChild(a);
            }
            HostStore.Save("localhost", doc);
        }

        private static XmlElement Find(XmlDocument doc, string fileName)
        {
            string path = Path.GetFullPath(fileName);
            foreach (XmlElement saved in HostStore.Section(doc, "Security").SelectNodes("dacl"))
            {
                if (saved.GetAttribute("path") == path)
                {
                    return saved;
                }
            }
            return null;
        }
    }
}
