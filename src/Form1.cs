/*
 * Drives backing up and restoring IIS application pools and sites on the host entered in the form.
 * Connecting stores the host, user and password in IIS's static fields and fills the site and pool
 * lists. Selecting a site shows its physical path and virtual directories. Backup writes two files
 * under the program's bak folder, one for pools and one for sites. Restore reads both back,
 * replays every pool and then every site with the two checkbox choices, and then reloads the
 * lists.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace IISBak
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
            //授权
            if (Reg.Regsits())
            {
                this.Text = "IIS站点备份恢复 - 已注册";
            }
            else
            {
                this.Text = "IIS站点备份恢复 - 未注册";
                lblNum.Visible = true;
                txtNum.Visible = true;
                txtNum.Text = Reg.Num();
            }
        }
        /// <summary>
        /// 显示备份进度
        /// </summary>
        /// <param name="total">站点总数</param>
        /// <param name="count">已备份站点数</param>
        /// <param name="name">当前站点名称</param>
        public void ShowProgress(int total, int count, string name)
        {
            // Maximum is set before Value because a ProgressBar throws ArgumentOutOfRangeException
            // when Value is above the current Maximum.
            progressBar1.Maximum = total;
            progressBar1.Value = count;
            lblProgress.Text = name;
            // Refresh repaints at once, so the bar and label update while work runs on the UI
            // thread.
            this.Refresh();
        }
        /// <summary>
        /// 列出站点及应用程序池
        /// </summary>
        private void ShowList()
        {
            // All three lists and the path are cleared first, so listing another host leaves no
            // stale entries.
            lstWeb.Items.Clear();
            lstPool.Items.Clear();
            lstRoot.Items.Clear();
            txtPath.Text = "";
            foreach (string web in IIS.GetAllWeb())
            {
                lstWeb.Items.Add(web);
            }
            foreach (string pool in IIS.GetALLPool())
            {
                lstPool.Items.Add(pool);
            }
        }
        /// <summary>
        /// 读取备份文件
        /// </summary>
        /// <param name="fileName">备份文件</param>
        internal static XmlDocument ReadBak(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            // Wrapping the file's text in one root makes a sequence of sibling items a single
            // well-formed document. Every newline is removed, including any inside values. For
            // example, "<poolItem>…</poolItem>\r\n<poolItem>…</poolItem>" becomes
            // "<root><poolItem>…</poolItem><poolItem>…</poolItem></root>".
            doc.LoadXml(("<root>" + File.ReadAllText(fileName) + "</root>").Replace(Environment.NewLine, ""));
            return doc;
        }
        /// <summary>
        /// 备份文件路径
        /// </summary>
        /// <param name="kind">appPool或web</param>
        private string BakFile(string kind)
        {
            // With StartupPath C:\App, kind "web" and backup name "a", this gives
            // C:\App\bak\weba.bak. An empty name gives C:\App\bak\web.bak.
            return Application.StartupPath + "\\bak\\" + kind + txtBakName.Text + ".bak";
        }
        //连接
        private void btnConnect_Click(object sender, EventArgs e)
        {
            IIS.HostName = txtHost.Text;
            IIS.HostUser = txtUser.Text;
            IIS.HostPass = txtPass.Text;
            // Any exception from listing, such as an unreachable host, is shown in a message box
            // instead of ending the program; the lists may then be partly filled.
            try
            {
                ShowList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "无法连接主机");
            }
        }
        //站点信息
        private void lstWeb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstWeb.SelectedItem == null)
                return;
            string web = lstWeb.SelectedItem.ToString();
            // The site ID is the text after the last colon, so "Default:1" gives "1". With no
            // colon, LastIndexOf returns -1 and the whole text is used.
            string siteID = web.Substring(web.LastIndexOf(':') + 1);
            txtPath.Text = IIS.ReturnPath(siteID);
            lstRoot.Items.Clear();
            foreach (string root in IIS.GetRoot(siteID))
            {
                lstRoot.Items.Add(root);
            }
        }
        //备份
        private void btnBak_Click(object sender, EventArgs e)
        {
            // CreateDirectory does nothing if the folder already exists. File.Delete below does
            // not throw when the file is missing.
            Directory.CreateDirectory(Application.StartupPath + "\\bak");
            // Bak appends each pool and site to its file, so an older backup of this name goes first.
            File.Delete(BakFile("appPool"));
            File.Delete(BakFile("web"));
            IIS.BakWebPool(txtBakName.Text, lblProgress);
            IIS.BakWeb(txtBakName.Text, this);
        }
        //恢复
        private void btnGhost_Click(object sender, EventArgs e)
        {
            string poolFile = BakFile("appPool");
            string webFile = BakFile("web");
            // Both files must exist, because restore reads pools and sites from separate files.
            if (!File.Exists(poolFile) || !File.Exists(webFile))
            {
                MessageBox.Show("备份文件不存在：" + txtBakName.Text, "恢复");
                return;
            }
            XmlNodeList pools = ReadBak(poolFile).SelectNodes("//poolItem");
            for (int i = 0; i < pools.Count; i++)
            {
                XmlNode p = pools[i];
                // Each poolItem must contain all nine of these children; SelectSingleNode returns
                // null for a missing one and InnerText then throws.
                IIS.GhostPool(p.SelectSingleNode("poolName").InnerText, p.SelectSingleNode("AppPoolIdentityType").InnerText,
                    p.SelectSingleNode("WAMUserName").InnerText, p.SelectSingleNode("WAMUserPass").InnerText,
                    p.SelectSingleNode("PeriodicRestartMemory").InnerText, p.SelectSingleNode("MaxProcesses").InnerText,
                    p.SelectSingleNode("PeriodicRestartPrivateMemory").InnerText, p.SelectSingleNode("CPULimit").InnerText,
                    p.SelectSingleNode("CPUResetInterval").InnerText, chkUser.Checked, chkDacl.Checked);
            }
            XmlNodeList webs = ReadBak(webFile).SelectNodes("//webItem");
            for (int i = 0; i < webs.Count; i++)
            {
                IIS.GhostWebHost(webs[i], chkUser.Checked, chkDacl.Checked);
            }
            // Lists are reloaded so the restored pools and sites show.
            ShowList();
        }
    }
}
