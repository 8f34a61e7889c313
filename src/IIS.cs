using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Windows.Forms;
using Microsoft.Win32.Security;
using System.Xml;
using System.Management;
using System.IO;

namespace IISBak
{
    public class IIS
    {
        private static string _hostName;

        public static string HostName
        {
            get { return _hostName; }
            set { _hostName = value; }
        }

        /// <summary>
        /// Password paired with HostUser; GetDirectoryEntry passes both only when HostName is set.
        /// </summary>
        private static string _hostPass;

        public static string HostPass
        {
            get { return _hostPass; }
            set { _hostPass = value; }
        }

        /// <summary>
        /// Account name for binding to the metabase; ignored while HostName is null or empty.
        /// </summary>
        private static string _hostUser;

        public static string HostUser
        {
            get { return _hostUser; }
            set { _hostUser = value; }
        }
        /// <summary>
        /// 取得站点DirectoryEntry
        /// </summary>
        /// <param name="siteID">站点ID</param>
        /// <returns>DirectoryEntry对象</returns>
        public static System.DirectoryServices.DirectoryEntry GetIISWebSite(string siteID)
        {
            string entPath = string.Format("IIS://{0}/w3svc", HostName);
            System.DirectoryServices.DirectoryEntry ent = GetDirectoryEntry(entPath);

            // Children.Find throws when no child of w3svc has this name and class, so an unknown
            // siteID gives null instead of an exception. Only the lookup is guarded; opening the
            // w3svc entry sits outside the try.
            try
            {
                return ent.Children.Find(siteID, "IIsWebServer");
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 返回DirectoryEntry
        /// </summary>
        /// <param name="entPath">路径</param>
        /// <returns>DirectoryEntry</returns>
        public static System.DirectoryServices.DirectoryEntry GetDirectoryEntry(string entPath)
        {
            // A named host gets the stored user and password; otherwise the entry is opened with
            // the current process credentials.
            if (HostName != "" && HostName != null)
            {
                return new System.DirectoryServices.DirectoryEntry(entPath, HostUser, HostPass);
            }
            return new System.DirectoryServices.DirectoryEntry(entPath);
        }
        /// <summary>
        /// 取得站点根目录物理路径
        /// </summary>
        /// <param name="siteID">站点ID</param>
        /// <returns>物理路径</returns>
        public static string ReturnPath(string siteID)
        {
            string path = "";
            string entPath = string.Format("IIS://{0}/w3svc", HostName);
            System.DirectoryServices.DirectoryEntry ent = GetDirectoryEntry(entPath);
            // Unlike GetIISWebSite, Find is not guarded here, so an unknown siteID throws to the
            // caller.
            System.DirectoryServices.DirectoryEntry site = ent.Children.Find(siteID, "IIsWebServer");

            // Each IIsWebVirtualDir child overwrites path, so the last one found wins; a site with
            // no such child yields the empty string.
            foreach (System.DirectoryServices.DirectoryEntry vDir in site.Children)
            {
                if (vDir.SchemaClassName == "IIsWebVirtualDir")
                {
                    // Only the first value of the Path property is read, the physical folder of
                    // that directory.
                    path = vDir.Properties["Path"][0].ToString();
                }
            }
            return path;
        }
        /// <summary>
        /// 返回站点directoryEntry对象
        /// </summary>
        /// <param name="siteID">站点id</param>
        /// <returns>DirectoryEntry</returns>
        public static DirectoryEntry ReturnRootEnt(string siteID)
        {
            // Starts as an unbound entry, which is what callers get when the site has no
            // IIsWebVirtualDir child.
            System.DirectoryServices.DirectoryEntry de = new DirectoryEntry();
            string entPath = string.Format("IIS://{0}/w3svc", HostName);
            System.DirectoryServices.DirectoryEntry ent = GetDirectoryEntry(entPath);
            System.DirectoryServices.DirectoryEntry site = ent.Children.Find(siteID, "IIsWebServer");

            // As in ReturnPath, the last matching child is the one kept.
            foreach (System.DirectoryServices.DirectoryEntry vDir in site.Children)
            {
                if (vDir.SchemaClassName == "IIsWebVirtualDir")
                {
                    de = vDir;
                }
            }
            return de;
        }
        /// <summary>
        /// 取得站点根目录下所有虚拟目录
        /// </summary>
        /// <param name="siteID">站点ID</param>
        /// <returns>虚拟目录名称列表</returns>
        public static List<string> GetRoot(string siteID)
        {
            List<string> list = new List<string>();
            string root = "IIS://" + HostName + "/W3SVC/" + siteID + "/ROOT";
            System.DirectoryServices.DirectoryEntry vDir = GetDirectoryEntry(root);


            // Only direct children of ROOT are checked, so directories nested inside a virtual
            // directory are not listed.
            foreach (System.DirectoryServices.DirectoryEntry dir in vDir.Children)
            {
                if (dir.SchemaClassName == "IIsWebVirtualDir")
                {
                    list.Add(dir.Name);
                }
            }
            return list;
        }
        /// <summary>
        /// 返回站点根虚拟目录列表
        /// </summary>
        /// <param name="siteID">站点ID</param>
        /// <returns>虚拟目录列表</returns>
        public static List<System.DirectoryServices.DirectoryEntry> ReturnVirRoot(string siteID)
        {
            List<System.DirectoryServices.DirectoryEntry> list = new List<System.DirectoryServices.DirectoryEntry>();
            // Same walk as GetRoot, but the entries themselves are returned so the backup code can
            // read their properties.
            string root = "IIS://" + HostName + "/W3SVC/" + siteID + "/ROOT";
            System.DirectoryServices.DirectoryEntry vDir = GetDirectoryEntry(root);

            foreach (System.DirectoryServices.DirectoryEntry dir in vDir.Children)
            {
                if (dir.SchemaClassName == "IIsWebVirtualDir")
                {
                    list.Add(dir);
                }
            }
            return list;
        }
        /// <summary>
        /// 遍历IIS站点
        /// </summary>
        /// <returns>站点列表</returns>
        public static List<string> GetAllWeb()
        {
            List<string> list = new List<string>();
            string webEntry = string.Format("IIS://{0}/w3svc", HostName);
            DirectoryEntry root = GetDirectoryEntry(webEntry);

            foreach (DirectoryEntry site in root.Children)
            {
                if (site.SchemaClassName == "IIsWebServer")
                {
                    // Each item reads as comment, colon, site name, e.g. "Default Web Site:1";
                    // BakWeb uses only the count of this list.
                    string comment = site.Properties["ServerComment"][0].ToString();
                    list.Add(comment + ":" + site.Name);
                }
            }
            return list;

        }
        /// <summary>
        /// 返回所有应用程序池
        /// </summary>
        /// <returns>列表</returns>
        public static List<string> GetALLPool()
        {
            List<string> list = new List<string>();
            string AppPoolsPath = string.Format("IIS://{0}/W3SVC/AppPools", HostName);
            DirectoryEntry root = GetDirectoryEntry(AppPoolsPath);


            // Children of AppPools that are not IIsApplicationPool are skipped.
            foreach (DirectoryEntry pool in root.Children)
            {
                if (pool.SchemaClassName == "IIsApplicationPool")
                {
                    list.Add(pool.Name);
                }
            }
            return list;
        }
        /// <summary>
        /// 遍历应用程序池
        /// </summary>
        /// <param name="fileName">保存路径</param>
        /// <param name="pr">进度提示</param>
        public static void BakWebPool(string fileName,Label pr)
        {
            string AppPoolsPath = string.Format("IIS://{0}/W3SVC/AppPools", HostName);
            DirectoryEntry root = GetDirectoryEntry(AppPoolsPath);

            foreach (DirectoryEntry pool in root.Children)
            {
                if (pool.SchemaClassName == "IIsApplicationPool")
                {
                    // The label shows the pool being saved before its backup call runs.
                    pr.Text=pool.Name;
                    // Pools are saved under the tag "pool" with no root entry and no virtual
                    // directory list.
                    Bak.BackEntPath(pool, "pool", null, null, fileName);
                }
            }       
        }
        /// <summary>
        /// 备份IIS
        /// </summary>
        /// <param name="fileName">保存路径</param>
        /// <param name="pf">进度提示</param>
        public static void BakWeb(string fileName, Form1 pf)
        {
            // Number of sites handled so far, passed to ShowProgress as the current step.
            int count = 0;
            string webEntry = string.Format("IIS://{0}/w3svc", HostName);
            DirectoryEntry root = GetDirectoryEntry(webEntry);

            foreach (DirectoryEntry site in root.Children)
            {
                if (site.SchemaClassName == "IIsWebServer")
                {
                    count ++;
                    // The site is looked up again by name through GetIISWebSite, and its root
                    // entry and ROOT-level virtual directories are passed along with it under the
                    // tag "web".
                    Bak.BackEntPath(GetIISWebSite(site.Name), "web", ReturnRootEnt(site.Name), ReturnVirRoot(site.Name), fileName);
                    // GetAllWeb recounts the total on each pass. With 3 sites the progress calls
                    // are (3,1), (3,2), (3,3).
                    string comment = site.Properties["ServerComment"][0].ToString();
                    pf.ShowProgress(GetAllWeb().Count,count,comment);
                }
            }

            
        }
        /// <summary>
        /// 恢复应用程序池
        /// </summary>
        /// <param name="poolName">应用程序池名称</param>
        /// <param name="type">应用程序池标识信息</param>
        /// <param name="name">应用用户名</param>
        /// <param name="pass">用户密码</param>
        /// <param name="per">循环回收内存</param>
        /// <param name="mp">最大工作进程数</param>
        /// <param name="perrm">循环回收专用虚拟内存</param>
        /// <param name="cpul">Cpu限制百分比</param>
        /// <param name="cpui">Cpu重置间隔时间</param>
        public static void GhostPool(string poolName, string type, string name, string pass, string per, string mp, string perrm, string cpul, string cpui, bool user, bool passUser)
        {
            string AppPoolsPath = string.Format("IIS://{0}/W3SVC/AppPools", HostName);
            // Pools are added under AppPools of HostName, while any account CreateUser makes is on
            // the local machine.
            DirectoryEntry root = GetDirectoryEntry(AppPoolsPath);

            // Any exception ends this pool's restore with a message. An account already made by
            // CreateUser stays.
            try
            {
                // The account is made before the pool, so the identity written below names an
                // existing user.
                if (user)
                {
                    CreateUser(name, pass);
                }
                // Nothing reaches the metabase until CommitChanges, so an exception while setting
                // values leaves no new pool.
                DirectoryEntry oPool = root.Children.Add(poolName, "IIsApplicationPool");
                // Every value is written as the string given; identity, user and password are set
                // whether or not user is true.
                oPool.Properties["AppPoolIdentityType"][0] = type;
                oPool.Properties["WAMUserName"][0] = name;
                oPool.Properties["WAMUserPass"][0] = pass;
                oPool.Properties["PeriodicRestartMemory"][0] = per;
                oPool.Properties["MaxProcesses"][0] = mp;
                oPool.Properties["PeriodicRestartPrivateMemory"][0] = perrm;
                oPool.Properties["CPULimit"][0] = cpul;
                oPool.Properties["CPUResetInterval"][0] = cpui;
                oPool.CommitChanges();
            }
            catch (Exception ex)
            {
                // Failure is reported per pool and not rethrown, so callers see no exception.
                MessageBox.Show(poolName + "：" + ex.Message, "恢复应用程序池失败");
            }
        }
        /// <summary>
        /// 创建用户
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="userPass">用户密码</param>
        public static void CreateUser(string userName, string userPass)
        {
            DirectoryEntry oEntry;
            // Accounts go to the machine running this program, not to HostName.
            string LocalPath = "WinNT://" +
            System.Environment.MachineName + ",computer";

            DirectoryEntry localMachine = new DirectoryEntry(LocalPath);

            try
            {
                // Find throws when no user has this name, and that is taken as not found.
                oEntry = localMachine.Children.Find(userName, "user");
            }
            catch
            {
                oEntry = null;
            }

            // An existing account is left as it is, so its password is not reset to userPass.
            if (oEntry == null)
            {

                DirectoryEntry newUser = localMachine.Children.Add(userName, "user");

                newUser.Invoke("SetPassword", new object[] { userPass });

                newUser.Invoke("Put", new object[] { "Description", "数据回复帐户" + userName + "" });

                newUser.Invoke("Put", new object[] { "UserFlags", 66049 });

                // Password, description and flags are written to the new account in one commit.
                newUser.CommitChanges();
            }
        }
        /// <summary>
        /// 目录设置权限
        /// </summary>
        /// <param name="strSitePath">物理目录</param>
        /// <param name="strUserName">用户名</param>
        private static void SetDIR_DACL(string strSitePath, string strUserName)
        {
            // Any exception ends the walk silently; folders and files already changed keep their
            // new DACL.
            try
            {
                if (!Directory.Exists(strSitePath))
                {
                    Directory.CreateDirectory(strSitePath);
                }
                // Reads the folder's current DACL so the new entry is added to what is already
                // there.
                SecurityDescriptor sdDriFile = SecurityDescriptor.GetFileSecurity(strSitePath, SECURITY_INFORMATION.DACL_SECURITY_INFORMATION);
                Dacl dalFile = sdDriFile.Dacl;
                // The Sid is built from the account name, so the account is expected to exist when
                // this runs.
                Sid sd = new Sid(strUserName);
                // Grants read and execute, marked to be inherited by child files and folders.
                dalFile.AddAce(new AceAccessAllowed(sd, AccessType.GENERIC_READ | AccessType.GENERIC_EXECUTE, AceFlags.OBJECT_INHERIT_ACE | AceFlags.CONTAINER_INHERIT_ACE));

                sdDriFile.SetDacl(dalFile);
                sdDriFile.SetFileSecurity(strSitePath, SECURITY_INFORMATION.DACL_SECURITY_INFORMATION);
                DirectoryInfo di = new DirectoryInfo(strSitePath);
                // Each file directly in the folder gets the folder's updated DACL written over its
                // own.
                foreach (FileInfo f in di.GetFiles())
                {
                    SecurityDescriptor securityDescriptor = SecurityDescriptor.GetFileSecurity(f.FullName, SECURITY_INFORMATION.DACL_SECURITY_INFORMATION);
                    securityDescriptor.SetDacl(dalFile);
                    securityDescriptor.SetFileSecurity(f.FullName, SECURITY_INFORMATION.DACL_SECURITY_INFORMATION);
                }
                foreach (DirectoryInfo f in di.GetDirectories())
                {
                    // Each subfolder repeats the whole step starting from its own DACL.
                    SetDIR_DACL(f.FullName, strUserName);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 恢复站点
        /// </summary>
        /// <param name="list">节点</param>
        /// <param name="user">是否创建匿名用户</param>
        /// <param name="userPath">是否设置目录权限</param>
        public static void GhostWebHost(XmlNode list,bool user,bool userPath)
        {
            // SelectSingleNode yields null for a missing element, so reading InnerText throws. The
            // catch then ends the restore with a message, and every step already committed stays
            // in place.
            try
            {

                // The account comes first so the SetDIR_DACL step below can build a Sid from its
                // name.
                if (user)
                {
                    CreateUser(list.SelectSingleNode("AnonymousUserName").InnerText, list.SelectSingleNode("AnonymousUserPass").InnerText);
                }
                if (userPath)
                {
                    SetDIR_DACL(list.SelectSingleNode("Path").InnerText, list.SelectSingleNode("AnonymousUserName").InnerText);
                }
                //生成站点
                string webEntry = string.Format("IIS://{0}/w3svc", HostName);
                DirectoryEntry root = GetDirectoryEntry(webEntry);
                //创建站点
                DirectoryEntry webHost = root.Children.Add(list.SelectSingleNode("webID").InnerText, "IIsWebServer");
                // The bare site is committed at once, so it stays in the metabase even if a later
                // step throws.
                webHost.CommitChanges();


                //绑定IP及端口
                string bb = list.SelectSingleNode("Serverbindings").InnerText;
                // Bindings are '#'-separated: ":80:#:8080:#" splits to ":80:", ":8080:" and an
                // empty tail, which the check below skips.
                string[] bbs = bb.Split('#');
                for (int i = 0; i < bbs.Length; i++)
                {
                    if (bbs[i] != "")
                    {
                        // Added to what the new site already holds; unlike ScriptMaps and
                        // HttpErrors, this list is not cleared first.
                        webHost.Properties["Serverbindings"].Add(bbs[i]);
                    }
                }
                //站点备注
                webHost.Properties["ServerComment"].Value = list.SelectSingleNode("ServerComment").InnerText;
                //最大连接数 
                if (list.SelectSingleNode("MaxConnections").InnerText != "-1")
                {
                    // "-1" leaves MaxConnections at whatever value the new site already has.
                    webHost.Properties["MaxConnections"][0] = list.SelectSingleNode("MaxConnections").InnerText;
                }
                //自动运行网站
                webHost.Properties["ServerAutoStart"][0] = list.SelectSingleNode("ServerAutoStart").InnerText;
                //写入脚本映射
                string aa = list.SelectSingleNode("ScriptMaps").InnerText;
                // Same '#' format as the bindings; empty pieces, such as one after a trailing '#',
                // are dropped.
                string[] aas = aa.Split('#');
                // The maps inherited by the new site are replaced by the backup's, as a whole.
                webHost.Properties["ScriptMaps"].Clear();
                for (int i = 0; i < aas.Length; i++)
                {
                    if (aas[i] != "")
                    {
                        webHost.Properties["ScriptMaps"].Add(aas[i]);
                    }
                }
                //自定义错误
                string cc = list.SelectSingleNode("HttpErrors").InnerText;
                string[] ccs = cc.Split('#');
                // Cleared like ScriptMaps, so only the backed-up error entries remain.
                webHost.Properties["HttpErrors"].Clear();
                for (int i = 0; i < ccs.Length; i++)
                {
                    if (ccs[i] != "")
                    {
                        webHost.Properties["HttpErrors"].Add(ccs[i]);
                    }
                }
                //日志格式
                webHost.Properties["LogType"][0] = list.SelectSingleNode("LogType").InnerText;
                //日志保存位置
                webHost.Properties["LogFileDirectory"].Value = list.SelectSingleNode("LogFileDirectory").InnerText;
                //使用本地时间进行翻滚记录
                webHost.Properties["LogFileLocaltimeRollover"].Value = list.SelectSingleNode("LogFileLocaltimeRollover").InnerText;
                //日志计划
                webHost.Properties["LogFilePeriod"][0] = list.SelectSingleNode("LogFilePeriod").InnerText;
                //截取大小
                webHost.Properties["LogFileTruncateSize"][0] = list.SelectSingleNode("LogFileTruncateSize").InnerText;
                // Second commit stores bindings, comment, connection limit, maps, errors and log
                // settings.
                webHost.CommitChanges();


                //创建网站根目录
                DirectoryEntry root1 = webHost.Children.Add("root", "IIsWebVirtualDir");
                // For webID "3" AppRoot becomes /LM/W3SVC/3/Root, tying the application to this
                // site's root directory.
                root1.Properties["AppRoot"][0] = "/LM/W3SVC/" + list.SelectSingleNode("webID").InnerText + "/Root";
                //操作权限
                root1.Properties["AccessFlags"][0] = list.SelectSingleNode("AccessFlags").InnerText;
                //浏览用户名
                root1.Properties["AnonymousUserName"][0] = list.SelectSingleNode("AnonymousUserName").InnerText;
                //浏览用用户密码
                root1.Properties["AnonymousUserPass"][0] = list.SelectSingleNode("AnonymousUserPass").InnerText;
                //读取
                root1.Properties["AccessRead"][0] = list.SelectSingleNode("AccessRead").InnerText;
                //运行脚本
                root1.Properties["AccessExecute"][0] = list.SelectSingleNode("AccessExecute").InnerText;
                //写入
                root1.Properties["AccessWrite"][0] = list.SelectSingleNode("AccessWrite").InnerText;
                //基本安全认证
                root1.Properties["AuthBasic"][0] = list.SelectSingleNode("AuthBasic").InnerText;
                //集成安全认证
                root1.Properties["AuthNTLM"][0] = list.SelectSingleNode("AuthNTLM").InnerText;
                //为目录中的文件编制索引
                root1.Properties["ContentIndexed"][0] = list.SelectSingleNode("ContentIndexed").InnerText;
                //启用默认文档
                root1.Properties["EnableDefaultDoc"][0] = list.SelectSingleNode("EnableDefaultDoc").InnerText;
                //启用目录浏览
                root1.Properties["EnableDirBrowsing"][0] = list.SelectSingleNode("EnableDirBrowsing").InnerText;
                //安全通道
                root1.Properties["AccessSSL"][0] = list.SelectSingleNode("AccessSSL").InnerText;
                //执行权限-纯脚本方式
                root1.Properties["AccessScript"][0] = list.SelectSingleNode("AccessScript").InnerText;
                //文档类型
                root1.Properties["DefaultDoc"][0] = list.SelectSingleNode("DefaultDoc").InnerText;
                //物理路径
                root1.Properties["Path"][0] = list.SelectSingleNode("Path").InnerText;
                //应用程序名
                root1.Properties["AppFriendlyName"][0] = list.SelectSingleNode("AppFriendlyName").InnerText;
                //运行进程
                root1.Properties["AppIsolated"][0] = list.SelectSingleNode("AppIsolated").InnerText;
                //FrontPage扩展
                root1.Properties["FrontPageWeb"][0] = list.SelectSingleNode("FrontPageWeb").InnerText;
                //应用程序池
                root1.Properties["AppPoolId"][0] = list.SelectSingleNode("AppPoolId").InnerText;
                //匿名访问
                root1.Properties["AuthAnonymous"][0] = list.SelectSingleNode("AuthAnonymous").InnerText;
                //MimeMap
                string dd = list.SelectSingleNode("MimeMap").InnerText;
                // Each piece is extension&type, e.g. ".json&application/json" gives Extension
                // ".json" and MimeType "application/json".
                string[] dds = dd.Split('#');
                for (int i = 0; i < dds.Length; i++)
                {
                    if (dds[i] != "")
                    {
                        IISOle.MimeMapClass mm = new IISOle.MimeMapClass();
                        mm.Extension = dds[i].Split('&')[0];
                        // A piece without '&' throws here, outside the inner try, so the outer
                        // catch ends the whole restore.
                        mm.MimeType = dds[i].Split('&')[1];
                        try
                        {
                            // A rejected entry is skipped and the remaining ones are still tried.
                            root1.Properties["MimeMap"].Add(mm);
                        }
                        catch
                        {

                        }
                    }
                }
                // Root directory settings and MIME maps are stored in one commit, before any child
                // directory is added.
                root1.CommitChanges();


                //创建网站根虚拟目录
                XmlNodeList iisList = list.SelectSingleNode("IIsWebVirtualDir").SelectNodes("item");
                for (int i = 0; i < iisList.Count; i++)
                {
                    CreateVirDr(list.SelectSingleNode("webID").InnerText, iisList[i]);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown, not rethrown, so the caller carries on as if the restore had
                // returned normally.
                MessageBox.Show(ex.Message, "恢复站点失败");
            }
        }
        /// <summary>
        /// 创建IIS虚拟目录
        /// </summary>
        /// <param name="siteID">站点ID</param>
        /// <param name="node">xml节点</param>
        public static void CreateVirDr(string siteID, XmlNode node)
        {
            // The path ends at ROOT, so the site's root directory has to exist already, as
            // GhostWebHost ensures by committing it first.
            string root = "IIS://" + HostName + "/W3SVC/" + siteID + "/ROOT";
            System.DirectoryServices.DirectoryEntry vDir = GetDirectoryEntry(root);
           

            // A missing element in node or a rejected value ends this directory with a message;
            // nothing is stored unless CommitChanges is reached.
            try
            {
                //虚拟目录名称
                DirectoryEntry root1 = vDir.Children.Add(node.SelectSingleNode("name").InnerText, "IIsWebVirtualDir");
                //读取
                root1.Properties["AccessRead"][0] = node.SelectSingleNode("AccessRead").InnerText;
                //运行脚本
                root1.Properties["AccessExecute"][0] = node.SelectSingleNode("AccessExecute").InnerText;
                //写入
                root1.Properties["AccessWrite"][0] = node.SelectSingleNode("AccessWrite").InnerText;
                //基本安全认证
                root1.Properties["AuthBasic"][0] = node.SelectSingleNode("AuthBasic").InnerText;
                //集成安全认证
                root1.Properties["AuthNTLM"][0] = node.SelectSingleNode("AuthNTLM").InnerText;
                //为目录中的文件编制索引
                root1.Properties["ContentIndexed"][0] = node.SelectSingleNode("ContentIndexed").InnerText;
                //启用默认文档
                root1.Properties["EnableDefaultDoc"][0] = node.SelectSingleNode("EnableDefaultDoc").InnerText;
                //启用目录浏览
                root1.Properties["EnableDirBrowsing"][0] = node.SelectSingleNode("EnableDirBrowsing").InnerText;
                //安全通道
                root1.Properties["AccessSSL"][0] = node.SelectSingleNode("AccessSSL").InnerText;
                //执行权限-纯脚本方式
                root1.Properties["AccessScript"][0] = node.SelectSingleNode("AccessScript").InnerText;
                //文档类型
                root1.Properties["DefaultDoc"][0] = node.SelectSingleNode("DefaultDoc").InnerText;
                //物理路径
                root1.Properties["Path"][0] = node.SelectSingleNode("Path").InnerText;
                //应用程序名
                root1.Properties["AppFriendlyName"][0] = node.SelectSingleNode("AppFriendlyName").InnerText;
                //运行进程
                root1.Properties["AppIsolated"][0] = node.SelectSingleNode("AppIsolated").InnerText;
                //FrontPage扩展
                root1.Properties["FrontPageWeb"][0] = node.SelectSingleNode("FrontPageWeb").InnerText;
                //应用程序池
                root1.Properties["AppPoolId"][0] = node.SelectSingleNode("AppPoolId").InnerText;
                //匿名访问
                root1.Properties["AuthAnonymous"][0] = node.SelectSingleNode("AuthAnonymous").InnerText;
                root1.CommitChanges();
            }
            catch (Exception ex)
            {
                // Shown per directory and not rethrown, which lets GhostWebHost's loop go on to
                // the next item.
                MessageBox.Show(ex.Message, "恢复虚拟目录失败");
            }
        }
    }

}
