namespace IISBak
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHost = new System.Windows.Forms.Label();
            this.txtHost = new System.Windows.Forms.TextBox();
            this.lblUser = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.lblPass = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.lblWeb = new System.Windows.Forms.Label();
            this.lblPool = new System.Windows.Forms.Label();
            this.lstWeb = new System.Windows.Forms.ListBox();
            this.lstPool = new System.Windows.Forms.ListBox();
            this.lblPath = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.lblRoot = new System.Windows.Forms.Label();
            this.lstRoot = new System.Windows.Forms.ListBox();
            this.lblBakName = new System.Windows.Forms.Label();
            this.txtBakName = new System.Windows.Forms.TextBox();
            this.btnBak = new System.Windows.Forms.Button();
            this.btnGhost = new System.Windows.Forms.Button();
            this.chkUser = new System.Windows.Forms.CheckBox();
            this.chkDacl = new System.Windows.Forms.CheckBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.lblNum = new System.Windows.Forms.Label();
            this.txtNum = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblHost
            // 
            this.lblHost.Location = new System.Drawing.Point(12, 15);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(45, 20);
            this.lblHost.Text = "主机:";
            // 
            // txtHost
            // 
            this.txtHost.Location = new System.Drawing.Point(60, 12);
            this.txtHost.Name = "txtHost";
            this.txtHost.Size = new System.Drawing.Size(120, 21);
            // 
            // lblUser
            // 
            this.lblUser.Location = new System.Drawing.Point(190, 15);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(45, 20);
            this.lblUser.Text = "用户:";
            // 
            // txtUser
            // 
            this.txtUser.Location = new System.Drawing.Point(235, 12);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(100, 21);
            // 
            // lblPass
            // 
            this.lblPass.Location = new System.Drawing.Point(345, 15);
            this.lblPass.Name = "lblPass";
            this.lblPass.Size = new System.Drawing.Size(45, 20);
            this.lblPass.Text = "密码:";
            // 
            // txtPass
            // 
            this.txtPass.Location = new System.Drawing.Point(390, 12);
            this.txtPass.Name = "txtPass";
            this.txtPass.Size = new System.Drawing.Size(100, 21);
            this.txtPass.PasswordChar = '*';
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(505, 10);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(75, 25);
            this.btnConnect.Text = "连接";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // lblWeb
            // 
            this.lblWeb.Location = new System.Drawing.Point(12, 45);
            this.lblWeb.Name = "lblWeb";
            this.lblWeb.Size = new System.Drawing.Size(100, 20);
            this.lblWeb.Text = "站点:";
            // 
            // lblPool
            // 
            this.lblPool.Location = new System.Drawing.Point(300, 45);
            this.lblPool.Name = "lblPool";
            this.lblPool.Size = new System.Drawing.Size(100, 20);
            this.lblPool.Text = "应用程序池:";
            // 
            // lstWeb
            // 
            this.lstWeb.Location = new System.Drawing.Point(12, 65);
            this.lstWeb.Name = "lstWeb";
            this.lstWeb.Size = new System.Drawing.Size(280, 120);
            this.lstWeb.SelectedIndexChanged += new System.EventHandler(this.lstWeb_SelectedIndexChanged);
            // 
            // lstPool
            // 
            this.lstPool.Location = new System.Drawing.Point(300, 65);
            this.lstPool.Name = "lstPool";
            this.lstPool.Size = new System.Drawing.Size(280, 120);
            // 
            // lblPath
            // 
            this.lblPath.Location = new System.Drawing.Point(12, 198);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(65, 20);
            this.lblPath.Text = "物理路径:";
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(80, 195);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(500, 21);
            this.txtPath.ReadOnly = true;
            // 
            // lblRoot
            // 
            this.lblRoot.Location = new System.Drawing.Point(12, 228);
            this.lblRoot.Name = "lblRoot";
            this.lblRoot.Size = new System.Drawing.Size(65, 20);
            this.lblRoot.Text = "虚拟目录:";
            // 
            // lstRoot
            // 
            this.lstRoot.Location = new System.Drawing.Point(80, 225);
            this.lstRoot.Name = "lstRoot";
            this.lstRoot.Size = new System.Drawing.Size(500, 60);
            // 
            // lblBakName
            // 
            this.lblBakName.Location = new System.Drawing.Point(12, 303);
            this.lblBakName.Name = "lblBakName";
            this.lblBakName.Size = new System.Drawing.Size(65, 20);
            this.lblBakName.Text = "备份名称:";
            // 
            // txtBakName
            // 
            this.txtBakName.Location = new System.Drawing.Point(80, 300);
            this.txtBakName.Name = "txtBakName";
            this.txtBakName.Size = new System.Drawing.Size(150, 21);
            // 
            // btnBak
            // 
            this.btnBak.Location = new System.Drawing.Point(240, 298);
            this.btnBak.Name = "btnBak";
            this.btnBak.Size = new System.Drawing.Size(75, 25);
            this.btnBak.Text = "备份";
            this.btnBak.Click += new System.EventHandler(this.btnBak_Click);
            // 
            // btnGhost
            // 
            this.btnGhost.Location = new System.Drawing.Point(325, 298);
            this.btnGhost.Name = "btnGhost";
            this.btnGhost.Size = new System.Drawing.Size(75, 25);
            this.btnGhost.Text = "恢复";
            this.btnGhost.Click += new System.EventHandler(this.btnGhost_Click);
            // 
            // chkUser
            // 
            this.chkUser.Location = new System.Drawing.Point(80, 330);
            this.chkUser.Name = "chkUser";
            this.chkUser.Size = new System.Drawing.Size(110, 20);
            this.chkUser.Text = "创建帐户";
            // 
            // chkDacl
            // 
            this.chkDacl.Location = new System.Drawing.Point(200, 330);
            this.chkDacl.Name = "chkDacl";
            this.chkDacl.Size = new System.Drawing.Size(130, 20);
            this.chkDacl.Text = "设置目录权限";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 360);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(568, 20);
            // 
            // lblProgress
            // 
            this.lblProgress.Location = new System.Drawing.Point(12, 385);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(568, 20);
            // 
            // lblNum
            // 
            this.lblNum.Location = new System.Drawing.Point(12, 418);
            this.lblNum.Name = "lblNum";
            this.lblNum.Size = new System.Drawing.Size(65, 20);
            this.lblNum.Text = "机器码:";
            this.lblNum.Visible = false;
            // 
            // txtNum
            // 
            this.txtNum.Location = new System.Drawing.Point(80, 415);
            this.txtNum.Name = "txtNum";
            this.txtNum.Size = new System.Drawing.Size(200, 21);
            this.txtNum.ReadOnly = true;
            this.txtNum.Visible = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 450);
            this.Controls.Add(this.lblHost);
            this.Controls.Add(this.txtHost);
            this.Controls.Add(this.lblUser);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.lblPass);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.lblWeb);
            this.Controls.Add(this.lblPool);
            this.Controls.Add(this.lstWeb);
            this.Controls.Add(this.lstPool);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.lblRoot);
            this.Controls.Add(this.lstRoot);
            this.Controls.Add(this.lblBakName);
            this.Controls.Add(this.txtBakName);
            this.Controls.Add(this.btnBak);
            this.Controls.Add(this.btnGhost);
            this.Controls.Add(this.chkUser);
            this.Controls.Add(this.chkDacl);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.lblNum);
            this.Controls.Add(this.txtNum);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "IIS站点备份恢复";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.Label lblHost;
        internal System.Windows.Forms.TextBox txtHost;
        internal System.Windows.Forms.Label lblUser;
        internal System.Windows.Forms.TextBox txtUser;
        internal System.Windows.Forms.Label lblPass;
        internal System.Windows.Forms.TextBox txtPass;
        internal System.Windows.Forms.Button btnConnect;
        internal System.Windows.Forms.Label lblWeb;
        internal System.Windows.Forms.Label lblPool;
        internal System.Windows.Forms.ListBox lstWeb;
        internal System.Windows.Forms.ListBox lstPool;
        internal System.Windows.Forms.Label lblPath;
        internal System.Windows.Forms.TextBox txtPath;
        internal System.Windows.Forms.Label lblRoot;
        internal System.Windows.Forms.ListBox lstRoot;
        internal System.Windows.Forms.Label lblBakName;
        internal System.Windows.Forms.TextBox txtBakName;
        internal System.Windows.Forms.Button btnBak;
        internal System.Windows.Forms.Button btnGhost;
        internal System.Windows.Forms.CheckBox chkUser;
        internal System.Windows.Forms.CheckBox chkDacl;
        internal System.Windows.Forms.ProgressBar progressBar1;
        internal System.Windows.Forms.Label lblProgress;
        internal System.Windows.Forms.Label lblNum;
        internal System.Windows.Forms.TextBox txtNum;
    }
}
