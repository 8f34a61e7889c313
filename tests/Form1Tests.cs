/*
 * Tests drive Form1 through its buttons, text boxes and lists, then check the host XML files and
 * the backup files it leaves behind. Each test builds its own temporary folder, copies every host
 * file into it, and points IISBAK_HOSTS at it before the form exists. Dispose closes the form,
 * removes this test's backups from the bak folder under Application.StartupPath, and deletes the
 * folder. Message boxes are caught and closed by a timer, so clicks that open them still return.
 * Parallel runs are turned off for the assembly because the tests share that variable, the bak
 * folder, reg.lic and IIS's static HostName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IISBak.Tests
{
    /// <summary>
    /// Drives a real Form1 against copies of the stand-in's host files (stubs/hosts) in a temporary
    /// folder, with the sites' folders moved into it.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// Random per test, so two tests never share host files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "iisbak-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Also random; Dispose deletes backups by this name, so it must not match another test's
        /// files.
        /// </summary>
        private readonly string name = "test" + Guid.NewGuid().ToString("N");
        private readonly Form1 form;

        public Form1Tests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "hosts"));
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "hosts")))
            {
                // Every "/tmp/iisbak" in the host files becomes this test's folder, which is why
                // the site's path is expected to be dir + "/www/shop".
                File.WriteAllText(Path.Combine(dir, "hosts", Path.GetFileName(file)), File.ReadAllText(file).Replace("/tmp/iisbak", dir));
            }
            // This is process-wide, so it is set before the form is created and holds for the
            // whole test.
            Environment.SetEnvironmentVariable("IISBAK_HOSTS", Path.Combine(dir, "hosts"));
            form = new Form1();
            // The form must be shown: PerformClick does nothing unless the button can be selected,
            // which needs it to be visible, and txtNum.Visible is only true once the form is.
            form.Show();
        }

        public void Dispose()
        {
            form.Close();
            // A test that never backed up may leave no bak folder at all.
            if (Directory.Exists(Application.StartupPath + "/bak"))
            {
                // The "*name*" pattern also catches the name + "noroot" and name + "again"
                // backups, as well as the appPool and web prefixes.
                foreach (string file in Directory.GetFiles(Application.StartupPath + "/bak", "*" + name + "*"))
                {
                    File.Delete(file);
                }
            }
            Directory.Delete(dir, true);
        }

        private string Bak(string kind, string bakName)
        {
            // For example, Bak("web", "testab") gives StartupPath + "/bak/webtestab.bak".
            return Application.StartupPath + "/bak/" + kind + bakName + ".bak";
        }

        private XmlDocument Host(string host)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dir, "hosts", host + ".xml"));
            return doc;
        }

        private void Connect(string host)
        {
            form.txtHost.Text = host;
            // Any message box, such as a failed connection's, fails the test here.
            Assert.Empty(ClickForMessages(form.btnConnect));
        }

        private void Backup(string host, string bakName)
        {
            Connect(host);
            form.txtBakName.Text = bakName;
            // Clicked without ClickForMessages, so a backup is expected to open no message box; a
            // modal one would wait for a user and hang the test.
            form.btnBak.PerformClick();
        }

        private List<string> Restore(string host, bool accounts, bool permissions)
        {
            Connect(host);
            form.txtBakName.Text = name;
            form.chkUser.Checked = accounts;
            form.chkDacl.Checked = permissions;
            return ClickForMessages(form.btnGhost);
        }

        /// <summary>Clicks the button and returns the captions of the message boxes it opens, closing each.</summary>
        private List<string> ClickForMessages(Button button)
        {
            List<Form> seen = new List<Form>();
            List<string> captions = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 100;
            // The ticks run on the UI thread while a modal box pumps messages inside PerformClick,
            // so each tick can see and close the open box.
            timer.Tick += delegate
            {
                foreach (Form open in Application.OpenForms)
                {
                    // Skips the form under test and any form already closed but still listed, so
                    // no caption is counted twice.
                    if (open != form && !seen.Contains(open))
                    {
                        seen.Add(open);
                        captions.Add(open.Text);
                        open.Close();
                        // Stops after one Close, because closing a form changes
                        // Application.OpenForms and the foreach would fail on its next step; a
                        // later tick handles the next box.
                        return;
                    }
                }
            };
            timer.Start();
            button.PerformClick();
            // Stops the timer so it cannot close forms opened later in the same test.
            timer.Dispose();
            return captions;
        }

        private static string[] Items(ListBox list)
        {
            string[] items = new string[list.Items.Count];
            // The copy only succeeds when every item is a string.
            list.Items.CopyTo(items, 0);
            return items;
        }

        [Fact]
        public void ConnectListsSitesAndPoolsAndShowsASitesDetails()
        {
            Connect("");

            // Each item reads "comment:id".
            Assert.Equal(new[] { "Shop Site:1", "Plain Site:2" }, Items(form.lstWeb));
            Assert.Equal(new[] { "DefaultAppPool", "ShopPool" }, Items(form.lstPool));
            // Setting the selection is expected to fill the path box and the list of virtual
            // folders under the site's root.
            form.lstWeb.SelectedIndex = 0;
            Assert.Equal(dir + "/www/shop", form.txtPath.Text);
            Assert.Equal(new[] { "images" }, Items(form.lstRoot));
        }

        [Fact]
        public void ConnectToAHostThatCantBeReachedShowsTheError()
        {
            form.txtHost.Text = "nohost";

            // Exactly one error box with this caption is expected, and the site list stays empty.
            Assert.Equal(new[] { "无法连接主机" }, ClickForMessages(form.btnConnect));
            Assert.Empty(form.lstWeb.Items);
        }

        [Fact]
        public void BackupWritesEveryPoolAndSite()
        {
            Backup("localhost", name);
            // A second backup of the same name takes the place of the first.
            form.btnBak.PerformClick();

            // The pool backup is checked as raw text; the web backup is parsed with ReadBak.
            string pools = File.ReadAllText(Bak("appPool", name));
            Assert.Contains("<poolName>DefaultAppPool</poolName>", pools);
            Assert.Contains("<poolName>ShopPool</poolName>", pools);
            XmlNodeList webs = Form1.ReadBak(Bak("web", name)).SelectNodes("//webItem");
            Assert.Equal(2, webs.Count);
            // Each binding is "ip:port:host" followed by '#'; here both have an empty IP, and the
            // second has port 8080 and no host name.
            Assert.Equal(":80:shop.example.com#:8080:#", webs[0].SelectSingleNode("Serverbindings").InnerText);
            // Each MIME entry is "extension&type" followed by '#'.
            Assert.Equal(".abc&text/plain#.webp&image/webp#", webs[0].SelectSingleNode("MimeMap").InnerText);
            Assert.Equal("images", webs[0].SelectSingleNode("IIsWebVirtualDir/item/name").InnerText);
            Assert.Equal("Plain Site", webs[1].SelectSingleNode("ServerComment").InnerText);
            // After the second click the bar is still full at 2.
            Assert.Equal(2, form.progressBar1.Value);
            Assert.Equal(form.progressBar1.Maximum, form.progressBar1.Value);

            // A site given no root entry is written, and appended, without the root's fields.
            for (int i = 0; i < 2; i++)
            {
                // Writes site 2 twice under one name; the second call appends, so webs[1] below is
                // the second write.
                IISBak.Bak.BackEntPath(IIS.GetIISWebSite("2"), "web", null, IIS.ReturnVirRoot("2"), name + "noroot");
            }
            webs = Form1.ReadBak(Bak("web", name + "noroot")).SelectNodes("//webItem");
            Assert.Equal(2, webs.Count);
            Assert.Equal("", webs[1].SelectSingleNode("MimeMap").InnerText);
            Assert.Null(webs[1].SelectSingleNode("Path"));
        }

        [Fact]
        public void RestoreOntoANewHostMakesItsSitesPoolsAccountsAndPermissions()
        {
            // Gives the shop site a real folder with a file, so permissions have something to be
            // set on.
            Directory.CreateDirectory(dir + "/www/shop");
            File.WriteAllText(dir + "/www/shop/index.htm", "shop");
            Backup("localhost", name);

            Assert.Empty(Restore("newhost", true, true));

            Assert.Equal(new[] { "Shop Site:1", "Plain Site:2" }, Items(form.lstWeb));
            Assert.Equal(new[] { "DefaultAppPool", "ShopPool" }, Items(form.lstPool));
            // Accounts and permissions are looked for in localhost.xml even though the restore
            // went to newhost, because Sid and SecurityDescriptor only ever load "localhost".
            XmlDocument local = Host("localhost");
            foreach (string account in new[] { "IUSR_SHOP", "IUSR_WEB", "IWAM_WEB", "shop_pool" })
            {
                Assert.NotNull(local.SelectSingleNode("//WinNT/key[@name='" + account + "'][@class='user']"));
            }
            // The anonymous user may read and run the site's files, but not change them.
            Assert.Equal("GENERIC_EXECUTE, GENERIC_READ", local.SelectSingleNode("//Security/dacl[@path='" + dir + "/www/shop']/ace[@account='IUSR_SHOP']/@access").Value);
            // The file gets its own dacl entry, apart from its folder's; the store writes only the
            // path it is given, so this needs a call for the file itself.
            Assert.NotNull(local.SelectSingleNode("//Security/dacl[@path='" + dir + "/www/shop/index.htm']/ace[@account='IUSR_SHOP']"));
            Assert.NotNull(local.SelectSingleNode("//Security/dacl[@path='" + dir + "/www/plain']/ace[@account='IUSR_WEB']"));

            // A backup of the restored host holds the same pools and sites, script maps and errors
            // more or fewer than the new host's own among them; only the site's own anonymous
            // user, inherited from the new host's W3SVC, differs.
            Backup("newhost", name + "again");
            // The pool backups must match byte for byte.
            Assert.Equal(File.ReadAllText(Bak("appPool", name)), File.ReadAllText(Bak("appPool", name + "again")));
            XmlNodeList before = Form1.ReadBak(Bak("web", name)).SelectNodes("//webItem");
            XmlNodeList after = Form1.ReadBak(Bak("web", name + "again")).SelectNodes("//webItem");
            Assert.Equal(before.Count, after.Count);
            // Fields are matched by position, item to item, and then by name. A field that appears
            // only in the second backup is not checked.
            for (int i = 0; i < before.Count; i++)
            {
                foreach (XmlNode field in before[i].ChildNodes)
                {
                    if (field.Name != "user" && field.Name != "userPass")
                    {
                        Assert.Equal(field.InnerText, after[i].SelectSingleNode(field.Name).InnerText);
                    }
                }
            }
        }

        [Fact]
        public void RestoreOfANameWithNoBackupSaysSo()
        {
            Connect("newhost");
            form.txtBakName.Text = name;

            // One box is expected, with this caption, and the restore leaves the lists empty.
            Assert.Equal(new[] { "恢复" }, ClickForMessages(form.btnGhost));
            Assert.Empty(form.lstWeb.Items);
        }

        [Fact]
        public void RestoreOfSitesAndPoolsThatExistSaysSoAndChangesNothing()
        {
            Backup("localhost", name);
            string before = File.ReadAllText(Path.Combine(dir, "hosts", "localhost.xml"));

            // The order matters: both pool failures come before both site failures, with one box
            // each.
            Assert.Equal(new[] { "恢复应用程序池失败", "恢复应用程序池失败", "恢复站点失败", "恢复站点失败" }, Restore("localhost", false, false));

            // The host file must be unchanged, byte for byte.
            Assert.Equal(before, File.ReadAllText(Path.Combine(dir, "hosts", "localhost.xml")));
        }

        [Fact]
        public void FolderPermissionsForAnAccountThatDoesntExistAreNotSet()
        {
            Backup("localhost", name);

            // With accounts off, none of the sites' accounts exist on this machine, so Sid throws
            // for each one. The restore still shows no box and makes both sites, but writes no
            // DACL at all.
            Assert.Empty(Restore("newhost", false, true));

            Assert.Equal(2, form.lstWeb.Items.Count);
            Assert.Null(Host("localhost").SelectSingleNode("//Security/dacl"));
        }

        [Fact]
        public void AnUnknownSiteIdGivesNoSite()
        {
            // HostName is static, so setting it here works without a connection; "" is the same
            // host that Connect("") reaches.
            IIS.HostName = "";

            // An unknown id is expected to give null rather than throw.
            Assert.Null(IIS.GetIISWebSite("99"));
            Assert.NotNull(IIS.GetIISWebSite("2"));
        }

        [Fact]
        public void WithoutAValidLicenceTheTitleSaysUnregisteredAndShowsTheMachineCode()
        {
            string lic = Application.StartupPath + "/reg.lic";
            // The form built in the constructor saw no licence.
            Assert.False(File.Exists(lic));
            Assert.Contains("未注册", form.Text);
            Assert.Equal(Reg.Num(), form.txtNum.Text);
            // The machine code is expected to be 15 characters long.
            Assert.Equal(15, form.txtNum.Text.Length);
            Assert.True(form.txtNum.Visible);

            // An empty licence file must still count as unregistered, and must give a new form the
            // same machine code.
            File.WriteAllText(lic, "");
            try
            {
                Form1 empty = new Form1();
                Assert.Contains("未注册", empty.Text);
                Assert.Equal(form.txtNum.Text, empty.txtNum.Text);
                empty.Dispose();
            }
            finally
            {
                // Deleted even when an assert fails, so other tests never see a licence.
                File.Delete(lic);
            }
        }
    }
}
