/*
 * Lists the saved searches and opens the forms that create, edit or run them; the searches are
 * rows of the Devices table whose DeviceName equals Global.TemplateDeviceName. readSearches fills
 * the list box and the searches table together, so a list index is also a row index, and
 * selectedDeviceId depends on that to turn the selection into a DeviceID. The list is read again
 * after the entry dialog closes, and the literals string is passed unchanged to every form opened
 * here.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;

namespace Intermec.Application.SmartSystems.AssetViewer
{
    /// <summary>
    /// Lists the saved searches (template devices) by name, and creates, edits or runs them.
    /// </summary>
    public class frmTemplateSelection : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelSearches;
        private System.Windows.Forms.ListBox listBoxSearches;
        private System.Windows.Forms.Button buttonNew;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonRun;
        private System.Windows.Forms.Button buttonClose;

        /// <summary>
        /// Defaults for the no-selection message box; processNode may replace them with translated
        /// texts.
        /// </summary>
        private string errorTitle = "Error";
        private string selectionError = "You must first select a search.";

        private string literals;

        /// <summary>
        /// Row i holds the DeviceID and UniqueIdentifier of list entry i.
        /// </summary>
        private DataTable searches = new DataTable();

        /// <summary>
        /// literals is optional XML holding translated texts under a frmTemplateSelection element;
        /// null keeps the built-in English strings. It is also handed to the forms opened here.
        /// </summary>
        public frmTemplateSelection(string literals)
        {
            InitializeComponent();

            this.literals = literals;
            if (literals != null)
            {
                Global.LoadLiterals(literals, "frmTemplateSelection", processNode);
            }

            // Reads through Global.DBReader, which needs an open connection by this point; if the
            // connection is missing, ReadTable fails and the list stays empty.
            readSearches();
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
            this.labelSearches = new System.Windows.Forms.Label();
            this.listBoxSearches = new System.Windows.Forms.ListBox();
            this.buttonNew = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonRun = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSearches
            // 
            this.labelSearches.AutoSize = true;
            this.labelSearches.Location = new System.Drawing.Point(12, 9);
            this.labelSearches.Name = "labelSearches";
            this.labelSearches.Size = new System.Drawing.Size(85, 13);
            this.labelSearches.TabIndex = 0;
            this.labelSearches.Text = "Saved Searches:";
            // 
            // listBoxSearches
            // 
            this.listBoxSearches.FormattingEnabled = true;
            this.listBoxSearches.Location = new System.Drawing.Point(15, 28);
            this.listBoxSearches.Name = "listBoxSearches";
            this.listBoxSearches.Size = new System.Drawing.Size(250, 199);
            this.listBoxSearches.TabIndex = 1;
            this.listBoxSearches.DoubleClick += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonNew
            // 
            this.buttonNew.Location = new System.Drawing.Point(281, 28);
            this.buttonNew.Name = "buttonNew";
            this.buttonNew.Size = new System.Drawing.Size(75, 23);
            this.buttonNew.TabIndex = 2;
            this.buttonNew.Text = "New";
            this.buttonNew.UseVisualStyleBackColor = true;
            this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Location = new System.Drawing.Point(281, 57);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(75, 23);
            this.buttonEdit.TabIndex = 3;
            this.buttonEdit.Text = "Edit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonRun
            // 
            this.buttonRun.Location = new System.Drawing.Point(281, 86);
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Size = new System.Drawing.Size(75, 23);
            this.buttonRun.TabIndex = 4;
            this.buttonRun.Text = "Run";
            this.buttonRun.UseVisualStyleBackColor = true;
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(281, 204);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 5;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // frmTemplateSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(370, 242);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonRun);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.buttonNew);
            this.Controls.Add(this.listBoxSearches);
            this.Controls.Add(this.labelSearches);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTemplateSelection";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SmartSystems Asset Viewer - Searches";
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
                case "LabelText_Searches":
                    labelSearches.Text = xmlReader.ReadString();
                    break;
                case "Button_New":
                    buttonNew.Text = xmlReader.ReadString();
                    break;
                case "Button_Edit":
                    buttonEdit.Text = xmlReader.ReadString();
                    break;
                case "Button_Run":
                    buttonRun.Text = xmlReader.ReadString();
                    break;
                case "Button_Close":
                    buttonClose.Text = xmlReader.ReadString();
                    break;
                case "ErrorTitle":
                    errorTitle = xmlReader.ReadString();
                    break;
                case "SelectionError":
                    selectionError = xmlReader.ReadString();
                    break;
            }
        }

        /// <summary>
        /// Reads the saved searches again and refills the list in the same order; nothing is
        /// selected afterwards.
        /// </summary>
        private void readSearches()
        {
            // A new table replaces the old one so that no rows from the previous read remain; if
            // ReadTable fails, the table stays empty and the list ends up cleared.
            searches = new DataTable();
            Global.DBReader.Query("select DeviceID, UniqueIdentifier from Devices where DeviceName = @name order by UniqueIdentifier");
            Global.DBReader.AddParameter("@name", Global.TemplateDeviceName);
            Global.DBReader.ReadTable(searches);

            // BeginUpdate and EndUpdate around the refill stop the list from redrawing once for
            // every entry added.
            listBoxSearches.BeginUpdate();
            listBoxSearches.Items.Clear();
            foreach (DataRow row in searches.Rows)
            {
                listBoxSearches.Items.Add(row["UniqueIdentifier"].ToString());
            }
            listBoxSearches.EndUpdate();
        }

        /// <summary>
        /// Shows the selection error and returns false when no search is selected.
        /// </summary>
        private bool searchSelected()
        {
            // SelectedIndex is -1 when nothing is selected, which is also the state right after
            // readSearches.
            if (listBoxSearches.SelectedIndex < 0)
            {
                MessageBox.Show(selectionError, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            return true;
        }

        private int selectedDeviceId()
        {
            // Only valid while the list and the table come from the same readSearches call;
            // callers check searchSelected first, so the index is at least 0.
            return Convert.ToInt32(searches.Rows[listBoxSearches.SelectedIndex]["DeviceID"]);
        }

        private void buttonNew_Click(object sender, EventArgs e)
        {
            // -1 is passed in place of a DeviceID, since the search does not exist yet.
            frmTemplateEntry dlg = new frmTemplateEntry(literals, -1);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                readSearches();
                // IndexOf looks for the entry whose text equals the name the dialog returned; if
                // none matches it gives -1, and setting SelectedIndex to -1 leaves nothing
                // selected.
                listBoxSearches.SelectedIndex = listBoxSearches.Items.IndexOf(dlg.SearchName);
            }
        }

        /// <summary>
        /// Also wired to the list's DoubleClick, so double-clicking an entry edits it.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if (!searchSelected())
            {
                return;
            }

            new frmTemplateEntry(literals, selectedDeviceId()).ShowDialog();
            // The list is read again whatever the dialog returned, so even a cancelled edit clears
            // the selection.
            readSearches();
        }

        private void buttonRun_Click(object sender, EventArgs e)
        {
            if (!searchSelected())
            {
                return;
            }

            // The displayed name is passed along with the DeviceID, and the report opens in
            // comparison mode.
            frmComparisonReport dlg = new frmComparisonReport(literals, selectedDeviceId(), listBoxSearches.SelectedItem.ToString(), frmComparisonReport.REPORT_TYPE.COMPARISON_REPORT);
            dlg.ShowDialog();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }
    }
}
