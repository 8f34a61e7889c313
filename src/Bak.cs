/*
 * Reads IIS metabase entries through System.DirectoryServices and writes them as backup text files
 * in the bak folder next to the executable. BackEntPath chooses the pool writer or the web writer
 * from a string key. Each writer opens its file, appends one XML-like record and closes the file,
 * so repeated calls with the same fileName build up records in one file. Scalar settings are
 * written inline inside CDATA sections. Multi-valued settings go through Write, which flattens
 * them into '#'-terminated text. The files hold several top-level records and no root element, so
 * on their own they are not one well-formed XML document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.DirectoryServices;
using IISOle;

namespace IISBak
{
    /// <summary>
    /// Static helpers that keep no state. Each method is given the entries and the writer it works
    /// on, and each writer method leaves its file closed when it returns normally.
    /// </summary>
    public class Bak
    {
        /// <summary>
        /// 备份文件存储
        /// </summary>
        /// <param name="ent">子站点Ent</param>
        /// <param name="name">name為pool；存储pool路径。name為web；存储web路径</param>
        /// <param name="rootent">根站点Ent</param>
        /// <param name="virrootent">IIsWebDirectory容器站点EntList</param>
        /// <param name="fileName">文件名</param>
        public static void BackEntPath(DirectoryEntry ent, string name, DirectoryEntry rootent, List<DirectoryEntry> virrootent, string fileName)
        {
            // The key is matched exactly and case-sensitively. "pool" ignores rootent and
            // virrootent, "web" uses all three entries, and any other value, null included, falls
            // to default and writes nothing.
            switch (name)
            {
                case "pool":
                    // Only the pool entry and the file name are needed for a pool record.
                    BackEntPool(ent, fileName);
                    break;
                case "web":
                    // For a web record, ent is the site entry, rootent supplies the root directory
                    // settings and MimeMap, and the list supplies one item per virtual directory.
                    BackEntWeb(ent, rootent, virrootent, fileName);
                    break;
                default:
                    break;
            }
        }
        #region 备份AppPool

        /// <summary>
        /// 备份AppPool
        /// </summary>
        public static void BackEntPool(DirectoryEntry ent, string fileName)
        {
            // The path is StartupPath\bak\appPool{fileName}.bak. The bak folder must already
            // exist, because this method creates only the file.
            StreamWriter write;
            if (!File.Exists(Application.StartupPath + "\\bak\\appPool" + fileName + ".bak"))
            {
                // File.Create returns an open FileStream. Closing it at once releases the handle
                // so that AppendText below can open the same file.
                File.Create(Application.StartupPath + "\\bak\\appPool" + fileName + ".bak").Close();
                write = File.AppendText(Application.StartupPath + "\\bak\\appPool" + fileName + ".bak");

                // Each call writes one poolItem record. Every setting after the name is the first
                // value of its property wrapped in CDATA. A property with no values makes the [0]
                // index throw, and the exception leaves this method with the record half written.
                write.WriteLine("<poolItem>");
                // The pool name is written as plain text and not in CDATA, so a name containing
                // markup characters ends up inside the element unescaped.
                write.WriteLine("<poolName>" + ent.Name + "</poolName>");
                write.WriteLine("<AppPoolIdentityType><![CDATA[" + ent.Properties["AppPoolIdentityType"][0].ToString() + "]]></AppPoolIdentityType>");
                write.WriteLine("<WAMUserName><![CDATA[" + ent.Properties["WAMUserName"][0].ToString() + "]]></WAMUserName>");
                // The password value is written exactly as the entry returns it, with no
                // transformation, like every other field.
                write.WriteLine("<WAMUserPass><![CDATA[" + ent.Properties["WAMUserPass"][0].ToString() + "]]></WAMUserPass>");
                write.WriteLine("<PeriodicRestartMemory><![CDATA[" + ent.Properties["PeriodicRestartMemory"][0].ToString() + "]]></PeriodicRestartMemory>");
                write.WriteLine("<MaxProcesses><![CDATA[" + ent.Properties["MaxProcesses"][0].ToString() + "]]></MaxProcesses>");
                write.WriteLine("<PeriodicRestartPrivateMemory><![CDATA[" + ent.Properties["PeriodicRestartPrivateMemory"][0].ToString() + "]]></PeriodicRestartPrivateMemory>");
                write.WriteLine("<CPULimit><![CDATA[" + ent.Properties["CPULimit"][0].ToString() + "]]></CPULimit>");
                write.WriteLine("<CPUResetInterval><![CDATA[" + ent.Properties["CPUResetInterval"][0].ToString() + "]]></CPUResetInterval>");
                write.WriteLine("</poolItem>");
                // Flush followed by Close puts the whole record on disk before a later call
                // reopens the file to append.
                write.Flush();
                write.Close();
            }
            else
            {
                // When the file already exists, the same record is appended after the earlier
                // ones. This body matches the create branch, so a field added there must be added
                // here too, or records in one file will differ in shape.
                write = File.AppendText(Application.StartupPath + "\\bak\\appPool" + fileName + ".bak");

                write.WriteLine("<poolItem>");
                write.WriteLine("<poolName>" + ent.Name + "</poolName>");
                write.WriteLine("<AppPoolIdentityType><![CDATA[" + ent.Properties["AppPoolIdentityType"][0].ToString() + "]]></AppPoolIdentityType>");
                write.WriteLine("<WAMUserName><![CDATA[" + ent.Properties["WAMUserName"][0].ToString() + "]]></WAMUserName>");
                write.WriteLine("<WAMUserPass><![CDATA[" + ent.Properties["WAMUserPass"][0].ToString() + "]]></WAMUserPass>");
                write.WriteLine("<PeriodicRestartMemory><![CDATA[" + ent.Properties["PeriodicRestartMemory"][0].ToString() + "]]></PeriodicRestartMemory>");
                write.WriteLine("<MaxProcesses><![CDATA[" + ent.Properties["MaxProcesses"][0].ToString() + "]]></MaxProcesses>");
                write.WriteLine("<PeriodicRestartPrivateMemory><![CDATA[" + ent.Properties["PeriodicRestartPrivateMemory"][0].ToString() + "]]></PeriodicRestartPrivateMemory>");
                write.WriteLine("<CPULimit><![CDATA[" + ent.Properties["CPULimit"][0].ToString() + "]]></CPULimit>");
                write.WriteLine("<CPUResetInterval><![CDATA[" + ent.Properties["CPUResetInterval"][0].ToString() + "]]></CPUResetInterval>");
                write.WriteLine("</poolItem>");
                write.Flush();
                write.Close();
            }
        }
        #endregion

        #region 备份Web

        /// <summary>
        /// 备份Web
        /// </summary>
        public static void BackEntWeb(DirectoryEntry ent, DirectoryEntry rootent, List<DirectoryEntry> virroot, string fileName)
        {
            // Web records go to StartupPath\bak\web{fileName}.bak, which is a separate file from
            // the pool file for the same fileName.
            StreamWriter write;
            if (!File.Exists(Application.StartupPath + "\\bak\\web" + fileName + ".bak"))
            {
                File.Create(Application.StartupPath + "\\bak\\web" + fileName + ".bak").Close();
                write = File.AppendText(Application.StartupPath + "\\bak\\web" + fileName + ".bak");
                // Site-level fields come from ent. The webID is the entry's Name and is written
                // without CDATA, like poolName in the pool record.
                write.WriteLine("<webItem>");
                write.WriteLine("<webID>" + ent.Name + "</webID>");
                // The site's anonymous user name and password are stored under the short tags user
                // and userPass. The root directory's values use the full property names further
                // down.
                write.WriteLine("<user><![CDATA[" + ent.Properties["AnonymousUserName"][0].ToString() + "]]></user>");
                write.WriteLine("<userPass><![CDATA[" + ent.Properties["AnonymousUserPass"][0].ToString() + "]]></userPass>");
                write.WriteLine("<ServerAutoStart><![CDATA[" + ent.Properties["ServerAutoStart"][0].ToString() + "]]></ServerAutoStart>");
                // Each multi-valued property opens its CDATA section on a line of its own, lets
                // Write emit the values, and then closes the section. The CDATA content therefore
                // starts and ends with a line break.
                write.WriteLine("<Serverbindings><![CDATA[");
                Write(ent, "Serverbindings", write);
                write.WriteLine("]]></Serverbindings>");
                // ServerComment and MaxConnections are read through Value instead of [0]. If Value
                // is null, ToString throws here.
                write.WriteLine("<ServerComment><![CDATA[" + ent.Properties["ServerComment"].Value.ToString() + "]]></ServerComment>");
                write.WriteLine("<MaxConnections><![CDATA[" + ent.Properties["MaxConnections"].Value.ToString() + "]]></MaxConnections>");
                write.WriteLine("<ScriptMaps><![CDATA[");
                Write(ent, "ScriptMaps", write);
                write.WriteLine("]]></ScriptMaps>");
                write.WriteLine("<HttpErrors><![CDATA[");
                Write(ent, "HttpErrors", write);
                write.WriteLine("]]></HttpErrors>");
                // Logging settings are single values, each taken from the first element of its
                // property.
                write.WriteLine("<LogType><![CDATA[" + ent.Properties["LogType"][0].ToString() + "]]></LogType>");
                write.WriteLine("<LogFileDirectory><![CDATA[" + ent.Properties["LogFileDirectory"][0].ToString() + "]]></LogFileDirectory>");
                write.WriteLine("<LogFileLocaltimeRollover><![CDATA[" + ent.Properties["LogFileLocaltimeRollover"][0].ToString() + "]]></LogFileLocaltimeRollover>");
                write.WriteLine("<LogFilePeriod><![CDATA[" + ent.Properties["LogFilePeriod"][0].ToString() + "]]></LogFilePeriod>");
                write.WriteLine("<LogFileTruncateSize><![CDATA[" + ent.Properties["LogFileTruncateSize"][0].ToString() + "]]></LogFileTruncateSize>");
                // AppRoot goes through Write. Write outputs a single non-array value on one line,
                // and writes nothing when the value is null.
                write.WriteLine("<AppRoot><![CDATA[");
                Write(ent, "AppRoot", write);
                write.WriteLine("]]></AppRoot>");
                // MimeMap is read from rootent, not from ent. When rootent is null, the element is
                // written with empty CDATA.
                write.WriteLine("<MimeMap><![CDATA[");
                if (rootent != null)
                {
                    Write(rootent, "MimeMap", write);
                }
                write.WriteLine("]]></MimeMap>");
                // AccessFlags comes from the site entry. The access, authentication and path
                // fields after it come from rootent and are left out completely when rootent is
                // null, so a reader cannot count on them being present.
                write.WriteLine("<AccessFlags><![CDATA[" + ent.Properties["AccessFlags"][0].ToString() + "]]></AccessFlags>");
                if (rootent != null)
                {
                    write.WriteLine("<AnonymousUserName><![CDATA[" + rootent.Properties["AnonymousUserName"][0].ToString() + "]]></AnonymousUserName>");
                    write.WriteLine("<AnonymousUserPass><![CDATA[" + rootent.Properties["AnonymousUserPass"][0].ToString() + "]]></AnonymousUserPass>");
                    write.WriteLine("<AccessRead><![CDATA[" + rootent.Properties["AccessRead"][0].ToString() + "]]></AccessRead>");
                    write.WriteLine("<AccessExecute><![CDATA[" + rootent.Properties["AccessExecute"][0].ToString() + "]]></AccessExecute>");
                    write.WriteLine("<AccessWrite><![CDATA[" + rootent.Properties["AccessWrite"][0].ToString() + "]]></AccessWrite>");
                    write.WriteLine("<AuthBasic><![CDATA[" + rootent.Properties["AuthBasic"][0].ToString() + "]]></AuthBasic>");
                    write.WriteLine("<AuthNTLM><![CDATA[" + rootent.Properties["AuthNTLM"][0].ToString() + "]]></AuthNTLM>");
                    write.WriteLine("<ContentIndexed><![CDATA[" + rootent.Properties["ContentIndexed"][0].ToString() + "]]></ContentIndexed>");
                    write.WriteLine("<EnableDefaultDoc><![CDATA[" + rootent.Properties["EnableDefaultDoc"][0].ToString() + "]]></EnableDefaultDoc>");
                    write.WriteLine("<EnableDirBrowsing><![CDATA[" + rootent.Properties["EnableDirBrowsing"][0].ToString() + "]]></EnableDirBrowsing>");
                    write.WriteLine("<AccessSSL><![CDATA[" + rootent.Properties["AccessSSL"][0].ToString() + "]]></AccessSSL>");
                    write.WriteLine("<AccessScript><![CDATA[" + rootent.Properties["AccessScript"][0].ToString() + "]]></AccessScript>");
                    write.WriteLine("<DefaultDoc><![CDATA[" + rootent.Properties["DefaultDoc"][0].ToString() + "]]></DefaultDoc>");
                    // Path is the physical directory of the root entry, stored as text.
                    write.WriteLine("<Path><![CDATA[" + rootent.Properties["Path"][0].ToString() + "]]></Path>");
                    write.WriteLine("<AppFriendlyName><![CDATA[" + rootent.Properties["AppFriendlyName"][0].ToString() + "]]></AppFriendlyName>");
                    write.WriteLine("<AppIsolated><![CDATA[" + rootent.Properties["AppIsolated"][0].ToString() + "]]></AppIsolated>");
                    write.WriteLine("<FrontPageWeb><![CDATA[" + rootent.Properties["FrontPageWeb"][0].ToString() + "]]></FrontPageWeb>");
                    write.WriteLine("<AppPoolId><![CDATA[" + rootent.Properties["AppPoolId"][0].ToString() + "]]></AppPoolId>");
                    write.WriteLine("<AuthAnonymous><![CDATA[" + rootent.Properties["AuthAnonymous"][0].ToString() + "]]></AuthAnonymous>");
                }
                // Writes one item per entry in virroot, in list order. An empty list gives an
                // empty IIsWebVirtualDir element, and a null list throws at Count.
                write.WriteLine("<IIsWebVirtualDir>");
                for (int n = 0; n < virroot.Count; n++)
                {
                    // Any failure while reading an entry's properties is swallowed. The catch
                    // writes </item> so the element is still closed, the item keeps only the
                    // fields written before the failure, and the loop goes on to the next entry.
                    try
                    {
                        write.WriteLine("<item>");
                        write.WriteLine("<name>" + virroot[n].Name + "</name>");
                        write.WriteLine("<AnonymousUserName><![CDATA[" + virroot[n].Properties["AnonymousUserName"][0].ToString() + "]]></AnonymousUserName>");
                        write.WriteLine("<AnonymousUserPass><![CDATA[" + virroot[n].Properties["AnonymousUserPass"][0].ToString() + "]]></AnonymousUserPass>");
                        write.WriteLine("<AccessRead><![CDATA[" + virroot[n].Properties["AccessRead"][0].ToString() + "]]></AccessRead>");
                        write.WriteLine("<AccessExecute><![CDATA[" + virroot[n].Properties["AccessExecute"][0].ToString() + "]]></AccessExecute>");
                        write.WriteLine("<AccessWrite><![CDATA[" + virroot[n].Properties["AccessWrite"][0].ToString() + "]]></AccessWrite>");
                        write.WriteLine("<AuthBasic><![CDATA[" + virroot[n].Properties["AuthBasic"][0].ToString() + "]]></AuthBasic>");
                        write.WriteLine("<AuthNTLM><![CDATA[" + virroot[n].Properties["AuthNTLM"][0].ToString() + "]]></AuthNTLM>");
                        write.WriteLine("<ContentIndexed><![CDATA[" + virroot[n].Properties["ContentIndexed"][0].ToString() + "]]></ContentIndexed>");
                        write.WriteLine("<EnableDefaultDoc><![CDATA[" + virroot[n].Properties["EnableDefaultDoc"][0].ToString() + "]]></EnableDefaultDoc>");
                        write.WriteLine("<EnableDirBrowsing><![CDATA[" + virroot[n].Properties["EnableDirBrowsing"][0].ToString() + "]]></EnableDirBrowsing>");
                        write.WriteLine("<AccessSSL><![CDATA[" + virroot[n].Properties["AccessSSL"][0].ToString() + "]]></AccessSSL>");
                        write.WriteLine("<AccessScript><![CDATA[" + virroot[n].Properties["AccessScript"][0].ToString() + "]]></AccessScript>");
                        write.WriteLine("<DefaultDoc><![CDATA[" + virroot[n].Properties["DefaultDoc"][0].ToString() + "]]></DefaultDoc>");
                        write.WriteLine("<Path><![CDATA[" + virroot[n].Properties["Path"][0].ToString() + "]]></Path>");
                        write.WriteLine("<AppFriendlyName><![CDATA[" + virroot[n].Properties["AppFriendlyName"][0].ToString() + "]]></AppFriendlyName>");
                        write.WriteLine("<AppIsolated><![CDATA[" + virroot[n].Properties["AppIsolated"][0].ToString() + "]]></AppIsolated>");
                        write.WriteLine("<FrontPageWeb><![CDATA[" + virroot[n].Properties["FrontPageWeb"][0].ToString() + "]]></FrontPageWeb>");
                        write.WriteLine("<AppPoolId><![CDATA[" + virroot[n].Properties["AppPoolId"][0].ToString() + "]]></AppPoolId>");
                        write.WriteLine("<AuthAnonymous><![CDATA[" + virroot[n].Properties["AuthAnonymous"][0].ToString() + "]]></AuthAnonymous>");
                        // On success the item is closed here, so the catch adds a closing tag only
                        // on the failure path.
                        write.WriteLine("</item>");
                    }
                    catch { write.WriteLine("</item>"); }
                }
                // The list and the site record are closed in that order after all entries are
                // done, whether or not some of them failed.
                write.WriteLine("</IIsWebVirtualDir>");
                write.WriteLine("</webItem>");
                write.WriteLine("");//用于区分不同站点
                write.WriteLine("");
                // Close releases the file so that the next call can reopen it in either branch.
                write.Flush();
                write.Close();
            }
            else
            {
                // When the file already exists, the same webItem record is appended. This body
                // must stay identical to the create branch so that every site record in a file has
                // the same layout.
                write = File.AppendText(Application.StartupPath + "\\bak\\web" + fileName + ".bak");

                write.WriteLine("<webItem>");
                write.WriteLine("<webID>" + ent.Name + "</webID>");
                write.WriteLine("<user><![CDATA[" + ent.Properties["AnonymousUserName"][0].ToString() + "]]></user>");
                write.WriteLine("<userPass><![CDATA[" + ent.Properties["AnonymousUserPass"][0].ToString() + "]]></userPass>");
                write.WriteLine("<ServerAutoStart><![CDATA[" + ent.Properties["ServerAutoStart"][0].ToString() + "]]></ServerAutoStart>");
                write.WriteLine("<Serverbindings><![CDATA[");
                // The multi-valued fields use the same CDATA framing through Write as in the
                // create branch.
                Write(ent, "Serverbindings", write);
                write.WriteLine("]]></Serverbindings>");
                write.WriteLine("<ServerComment><![CDATA[" + ent.Properties["ServerComment"].Value.ToString() + "]]></ServerComment>");
                write.WriteLine("<MaxConnections><![CDATA[" + ent.Properties["MaxConnections"].Value.ToString() + "]]></MaxConnections>");
                write.WriteLine("<ScriptMaps><![CDATA[");
                Write(ent, "ScriptMaps", write);
                write.WriteLine("]]></ScriptMaps>");
                write.WriteLine("<HttpErrors><![CDATA[");
                Write(ent, "HttpErrors", write);
                write.WriteLine("]]></HttpErrors>");
                write.WriteLine("<LogType><![CDATA[" + ent.Properties["LogType"][0].ToString() + "]]></LogType>");
                write.WriteLine("<LogFileDirectory><![CDATA[" + ent.Properties["LogFileDirectory"][0].ToString() + "]]></LogFileDirectory>");
                write.WriteLine("<LogFileLocaltimeRollover><![CDATA[" + ent.Properties["LogFileLocaltimeRollover"][0].ToString() + "]]></LogFileLocaltimeRollover>");
                write.WriteLine("<LogFilePeriod><![CDATA[" + ent.Properties["LogFilePeriod"][0].ToString() + "]]></LogFilePeriod>");
                write.WriteLine("<LogFileTruncateSize><![CDATA[" + ent.Properties["LogFileTruncateSize"][0].ToString() + "]]></LogFileTruncateSize>");
                write.WriteLine("<AppRoot><![CDATA[");
                Write(ent, "AppRoot", write);
                write.WriteLine("]]></AppRoot>");
                write.WriteLine("<MimeMap><![CDATA[");
                // As above, a null rootent leaves MimeMap empty and omits the root directory
                // fields below.
                if (rootent != null)
                {
                    Write(rootent, "MimeMap", write);
                }
                write.WriteLine("]]></MimeMap>");
                write.WriteLine("<AccessFlags><![CDATA[" + ent.Properties["AccessFlags"][0].ToString() + "]]></AccessFlags>");
                if (rootent != null)
                {
                    write.WriteLine("<AnonymousUserName><![CDATA[" + rootent.Properties["AnonymousUserName"][0].ToString() + "]]></AnonymousUserName>");
                    write.WriteLine("<AnonymousUserPass><![CDATA[" + rootent.Properties["AnonymousUserPass"][0].ToString() + "]]></AnonymousUserPass>");
                    write.WriteLine("<AccessRead><![CDATA[" + rootent.Properties["AccessRead"][0].ToString() + "]]></AccessRead>");
                    write.WriteLine("<AccessExecute><![CDATA[" + rootent.Properties["AccessExecute"][0].ToString() + "]]></AccessExecute>");
                    write.WriteLine("<AccessWrite><![CDATA[" + rootent.Properties["AccessWrite"][0].ToString() + "]]></AccessWrite>");
                    write.WriteLine("<AuthBasic><![CDATA[" + rootent.Properties["AuthBasic"][0].ToString() + "]]></AuthBasic>");
                    write.WriteLine("<AuthNTLM><![CDATA[" + rootent.Properties["AuthNTLM"][0].ToString() + "]]></AuthNTLM>");
                    write.WriteLine("<ContentIndexed><![CDATA[" + rootent.Properties["ContentIndexed"][0].ToString() + "]]></ContentIndexed>");
                    write.WriteLine("<EnableDefaultDoc><![CDATA[" + rootent.Properties["EnableDefaultDoc"][0].ToString() + "]]></EnableDefaultDoc>");
                    write.WriteLine("<EnableDirBrowsing><![CDATA[" + rootent.Properties["EnableDirBrowsing"][0].ToString() + "]]></EnableDirBrowsing>");
                    write.WriteLine("<AccessSSL><![CDATA[" + rootent.Properties["AccessSSL"][0].ToString() + "]]></AccessSSL>");
                    write.WriteLine("<AccessScript><![CDATA[" + rootent.Properties["AccessScript"][0].ToString() + "]]></AccessScript>");
                    write.WriteLine("<DefaultDoc><![CDATA[" + rootent.Properties["DefaultDoc"][0].ToString() + "]]></DefaultDoc>");
                    write.WriteLine("<Path><![CDATA[" + rootent.Properties["Path"][0].ToString() + "]]></Path>");
                    write.WriteLine("<AppFriendlyName><![CDATA[" + rootent.Properties["AppFriendlyName"][0].ToString() + "]]></AppFriendlyName>");
                    write.WriteLine("<AppIsolated><![CDATA[" + rootent.Properties["AppIsolated"][0].ToString() + "]]></AppIsolated>");
                    write.WriteLine("<FrontPageWeb><![CDATA[" + rootent.Properties["FrontPageWeb"][0].ToString() + "]]></FrontPageWeb>");
                    write.WriteLine("<AppPoolId><![CDATA[" + rootent.Properties["AppPoolId"][0].ToString() + "]]></AppPoolId>");
                    write.WriteLine("<AuthAnonymous><![CDATA[" + rootent.Properties["AuthAnonymous"][0].ToString() + "]]></AuthAnonymous>");
                }
                write.WriteLine("<IIsWebVirtualDir>");
                // Same per-entry loop as in the create branch. A failing entry still gets its
                // closing item tag.
                for (int n = 0; n < virroot.Count; n++)
                {
                    try
                    {
                        write.WriteLine("<item>");
                        write.WriteLine("<name>" + virroot[n].Name + "</name>");
                        write.WriteLine("<AnonymousUserName><![CDATA[" + virroot[n].Properties["AnonymousUserName"][0].ToString() + "]]></AnonymousUserName>");
                        write.WriteLine("<AnonymousUserPass><![CDATA[" + virroot[n].Properties["AnonymousUserPass"][0].ToString() + "]]></AnonymousUserPass>");
                        write.WriteLine("<AccessRead><![CDATA[" + virroot[n].Properties["AccessRead"][0].ToString() + "]]></AccessRead>");
                        write.WriteLine("<AccessExecute><![CDATA[" + virroot[n].Properties["AccessExecute"][0].ToString() + "]]></AccessExecute>");
                        write.WriteLine("<AccessWrite><![CDATA[" + virroot[n].Properties["AccessWrite"][0].ToString() + "]]></AccessWrite>");
                        write.WriteLine("<AuthBasic><![CDATA[" + virroot[n].Properties["AuthBasic"][0].ToString() + "]]></AuthBasic>");
                        write.WriteLine("<AuthNTLM><![CDATA[" + virroot[n].Properties["AuthNTLM"][0].ToString() + "]]></AuthNTLM>");
                        write.WriteLine("<ContentIndexed><![CDATA[" + virroot[n].Properties["ContentIndexed"][0].ToString() + "]]></ContentIndexed>");
                        write.WriteLine("<EnableDefaultDoc><![CDATA[" + virroot[n].Properties["EnableDefaultDoc"][0].ToString() + "]]></EnableDefaultDoc>");
                        write.WriteLine("<EnableDirBrowsing><![CDATA[" + virroot[n].Properties["EnableDirBrowsing"][0].ToString() + "]]></EnableDirBrowsing>");
                        write.WriteLine("<AccessSSL><![CDATA[" + virroot[n].Properties["AccessSSL"][0].ToString() + "]]></AccessSSL>");
                        write.WriteLine("<AccessScript><![CDATA[" + virroot[n].Properties["AccessScript"][0].ToString() + "]]></AccessScript>");
                        write.WriteLine("<DefaultDoc><![CDATA[" + virroot[n].Properties["DefaultDoc"][0].ToString() + "]]></DefaultDoc>");
                        write.WriteLine("<Path><![CDATA[" + virroot[n].Properties["Path"][0].ToString() + "]]></Path>");
                        write.WriteLine("<AppFriendlyName><![CDATA[" + virroot[n].Properties["AppFriendlyName"][0].ToString() + "]]></AppFriendlyName>");
                        write.WriteLine("<AppIsolated><![CDATA[" + virroot[n].Properties["AppIsolated"][0].ToString() + "]]></AppIsolated>");
                        write.WriteLine("<FrontPageWeb><![CDATA[" + virroot[n].Properties["FrontPageWeb"][0].ToString() + "]]></FrontPageWeb>");
                        write.WriteLine("<AppPoolId><![CDATA[" + virroot[n].Properties["AppPoolId"][0].ToString() + "]]></AppPoolId>");
                        write.WriteLine("<AuthAnonymous><![CDATA[" + virroot[n].Properties["AuthAnonymous"][0].ToString() + "]]></AuthAnonymous>");
                        write.WriteLine("</item>");
                    }
                    catch { write.WriteLine("</item>"); }
                }
                // The record ends with the same two blank separator lines as in the create branch.
                write.WriteLine("</IIsWebVirtualDir>");
                write.WriteLine("</webItem>");
                write.WriteLine("");//用于区分不同站点
                write.WriteLine("");
                write.Flush();
                write.Close();
            }
        }
        #endregion

        /// <summary>
        /// 写属性
        /// </summary>
        public static void Write(DirectoryEntry ent, string name, StreamWriter write)
        {
            // MimeMap is a special case. Its values are enumerated as IISMimeType objects from the
            // IISOle interop library, and each mapping is written as extension&type# with Write,
            // not WriteLine. All mappings therefore share one line with no trailing line break;
            // for example, two mappings give .a&t1#.b&t2#.
            if (name == "MimeMap")
            {
                PropertyValueCollection values = ent.Properties[name];
                foreach (IISMimeType mime in values)
                {
                    write.Write(mime.Extension + "&" + mime.MimeType + "#");
                }
            }
            else
            {
                // A null Value writes nothing, which leaves the surrounding CDATA empty.
                if (ent.Properties[name].Value != null)
                {
                    // The type check is exact. A multi-valued property comes back as object[] and
                    // is written one value per line, each followed by '#'; for example, two values
                    // A and B become the lines A# and B#. Any other type is written once, with no
                    // '#'.
                    if (ent.Properties[name].Value.GetType() == typeof(object[]))
                    {
                        // Each element is converted with ToString, so a null element inside the
                        // array throws.
                        object[] obj = (object[])ent.Properties[name].Value;
                        for (int num = 0; num < obj.Length; num++)
                        {
                            write.WriteLine(obj[num].ToString() + "#");
                        }
                    }
                    else
                    {
                        write.WriteLine(ent.Properties[name].Value.ToString());
                    }
                }
            }
        }
    }
}
