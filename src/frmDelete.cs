/*
 * Shows a date picker and, on OK, deletes through the AssetReader passed in the AssetHistory rows
 * whose ServerTimeStamp falls before the chosen day, narrowed by a UniqueID LIKE pattern when one
 * is given. The SQL text and its parameters are built together, so the @filter condition and its
 * value are only ever added as a pair. Cancel closes without touching the database.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;

namespace Intermec.Application.SmartSystems.AssetViewer
{
    /// <summary>
    /// Deletes the asset history recorded before a chosen date, limited to the UniqueIDs that
    /// match the filter when one is given. The dialog closes with OK after a delete.
    /// </summary>
    public class frmDelete : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelBefore;
        private System.Windows.Forms.DateTimePicker dateTimePickerBefore;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        private AssetReader reader;
        /// <summary>
        /// Used exactly as given, so any % or _ in it act as LIKE wildcards; for example "A%"
        /// matches every UniqueID that starts with A.
        /// </summary>
        private string filter;

        /// <summary>
        /// filter is a LIKE pattern for UniqueID; null or empty deletes for every asset.
        /// </summary>
        public frmDelete(string literals, AssetReader reader, string filter)
        {
            InitializeComponent();

            this.reader = reader;
            this.filter = filter;

            if (literals != null)
            {
                Global.LoadLiterals(literals, "frmDelete", processNode);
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
            this.labelBefore = new System.Windows.Forms.Label();
            this.dateTimePickerBefore = new System.Windows.Forms.DateTimePicker();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelBefore
            // 
            this.labelBefore.AutoSize = true;
            this.labelBefore.Location = new System.Drawing.Point(12, 15);
            this.labelBefore.Name = "labelBefore";
            this.labelBefore.Size = new System.Drawing.Size(188, 13);
            this.labelBefore.TabIndex = 0;
            this.labelBefore.Text = "Delete asset history recorded before:";
            // 
            // dateTimePickerBefore
            // 
            this.dateTimePickerBefore.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerBefore.Location = new System.Drawing.Point(15, 38);
            this.dateTimePickerBefore.Name = "dateTimePickerBefore";
            this.dateTimePickerBefore.Size = new System.Drawing.Size(120, 20);
            this.dateTimePickerBefore.TabIndex = 1;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(57, 75);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(148, 75);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // frmDelete
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(280, 112);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.dateTimePickerBefore);
            this.Controls.Add(this.labelBefore);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDelete";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Delete Asset History";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private void processNode(XmlTextReader xmlReader)
        {
            switch (xmlReader.Name.ToString())
            {
                case "Title":
                    this.Text = xmlReader.ReadString();
                    break;
                case "LabelText_Before":
                    labelBefore.Text = xmlReader.ReadString();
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
            // Only the date part of the picker counts, so the chosen day itself is kept.
            string sql = "delete from AssetHistory where ServerTimeStamp < @before";
            // The same IsNullOrEmpty test guards both the extra condition and its parameter;
            // changing one without the other would leave a placeholder with no value, or a value
            // with no placeholder.
            if (!string.IsNullOrEmpty(filter))
            {
                sql += " and UniqueID like @filter";
            }

            // Query has to come before AddParameter because it builds a new command, and
            // parameters added earlier would be lost.
            reader.Query(sql);
            // Date drops the time of day: a picker value of 3:45 PM becomes 12:00 AM of the same
            // day, and the < comparison then matches only rows from earlier days.
            reader.AddParameter("@before", dateTimePickerBefore.Value.Date);
            if (!string.IsNullOrEmpty(filter))
            {
                reader.AddParameter("@filter", filter);
            }
            reader.Execute();

            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
