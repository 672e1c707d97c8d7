/*
 * Builds a fixed About dialog whose title and version labels come from the running assembly's
 * metadata; optional translated texts then replace the window caption and the OK button text.
 * Global.LoadLiterals hands each element of the frmAbout section to processNode, so
 * InitializeComponent has to run first for the controls to exist.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;

namespace Intermec.Application.SmartSystems.AssetViewer
{
    /// <summary>
    /// Shows the program's title and version, both taken from the executing assembly.
    /// </summary>
    public class frmAbout : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Button buttonOK;

        /// <summary>
        /// literals is optional XML holding translated texts under a frmAbout element; null keeps
        /// the built-in English strings.
        /// </summary>
        public frmAbout(string literals)
        {
            InitializeComponent();

            Assembly assembly = Assembly.GetExecutingAssembly();
            object[] titles = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            // Without an AssemblyTitleAttribute the title label stays empty; if there are several,
            // the first one returned is used.
            if (titles.Length > 0)
            {
                labelTitle.Text = ((AssemblyTitleAttribute)titles[0]).Title;
            }
            labelVersion.Text = assembly.GetName().Version.ToString();

            if (literals != null)
            {
                Global.LoadLiterals(literals, "frmAbout", processNode);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelTitle = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(12, 15);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(0, 13);
            this.labelTitle.TabIndex = 0;
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.Location = new System.Drawing.Point(12, 38);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(0, 13);
            this.labelVersion.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(103, 70);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // frmAbout
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(280, 105);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void processNode(XmlTextReader xmlReader)
        {
            // Only the two names below change anything; any other element name is skipped and its
            // built-in text stays.
            switch (xmlReader.Name.ToString())
            {
                case "Title":
                    this.Text = xmlReader.ReadString();
                    break;
                case "ButtonText_OK":
                    buttonOK.Text = xmlReader.ReadString();
                    break;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a form shown with ShowDialog; OK is also the
            // AcceptButton, so Enter does the same.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }
    }
}
