/*
 * Asks for a name in a single text box and hands it back through the public SearchName field once
 * the user confirms with OK. Optional translated texts for the caption, the label and both buttons
 * are applied after the controls exist, using the same Global.LoadLiterals callback as the other
 * dialogs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;

namespace Intermec.Application.SmartSystems.AssetViewer
{
    /// <summary>
    /// Asks for a new search name; callers read SearchName after an OK result.
    /// </summary>
    public class frmTemplateSaveAs : System.Windows.Forms.Form
    {
        /// <summary>
        /// Starts empty and is set only by OK, so after a Cancel the caller reads the empty string.
        /// </summary>
        public string SearchName = string.Empty;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelSearchName;
        private System.Windows.Forms.TextBox textBoxSearchName;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        /// <summary>
        /// literals is optional XML holding translated texts under a frmTemplateSaveAs element;
        /// null keeps the built-in English strings.
        /// </summary>
        public frmTemplateSaveAs(string literals)
        {
            InitializeComponent();

            if (literals != null)
            {
                Global.LoadLiterals(literals, "frmTemplateSaveAs", processNode);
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
            this.labelSearchName = new System.Windows.Forms.Label();
            this.textBoxSearchName = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSearchName
            // 
            this.labelSearchName.AutoSize = true;
            this.labelSearchName.Location = new System.Drawing.Point(12, 15);
            this.labelSearchName.Name = "labelSearchName";
            this.labelSearchName.Size = new System.Drawing.Size(75, 13);
            this.labelSearchName.TabIndex = 0;
            this.labelSearchName.Text = "Search Name:";
            // 
            // textBoxSearchName
            // 
            this.textBoxSearchName.Location = new System.Drawing.Point(100, 12);
            this.textBoxSearchName.Name = "textBoxSearchName";
            this.textBoxSearchName.Size = new System.Drawing.Size(220, 20);
            this.textBoxSearchName.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(84, 48);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(175, 48);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // frmTemplateSaveAs
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(334, 85);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxSearchName);
            this.Controls.Add(this.labelSearchName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTemplateSaveAs";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Save Search As";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void processNode(XmlTextReader xmlReader)
        {
            // Element names other than the four handled below are skipped.
            switch (xmlReader.Name.ToString())
            {
                case "Title":
                    this.Text = xmlReader.ReadString();
                    break;
                case "LabelText_SearchName":
                    labelSearchName.Text = xmlReader.ReadString();
                    break;
                case "ButtonText_OK":
                    buttonOK.Text = xmlReader.ReadString();
                    break;
                case "ButtonText_Cancel":
                    buttonCancel.Text = xmlReader.ReadString();
                    break;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The text is copied exactly as typed, with no trimming or check, so OK on an empty
            // box returns an empty name with an OK result.
            SearchName = textBoxSearchName.Text;
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Also reached with Escape, because this button is the form's CancelButton.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
