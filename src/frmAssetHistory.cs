/*
 * Shows the stored history of one asset in a grid and lets the user open any message as an XML
 * tree. The constructor first applies optional localized text from an XML string, then queries the
 * AssetHistory table for the given id and binds the result. Binding fires the handler that
 * renames, sizes and hides the columns. Double-clicking a message cell passes that cell's text to
 * frmAssetHistoryDetail, which is shown modally and then disposed.
 */
using System;
using System.IO;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;

namespace Intermec.Application.SmartSystems.AssetViewer
{
	public class frmAssetHistory : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
        private DataGridView dataGridViewHistoryDetails;
        private Button buttonOK;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Wires the two grid events the class relies on: the binding handler that formats the
		/// columns and the double-click handler that opens a message.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssetHistory));
            this.dataGridViewHistoryDetails = new System.Windows.Forms.DataGridView();
            this.buttonOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewHistoryDetails)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewHistoryDetails
            // 
            this.dataGridViewHistoryDetails.AllowUserToAddRows = false;
            this.dataGridViewHistoryDetails.AllowUserToDeleteRows = false;
            this.dataGridViewHistoryDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewHistoryDetails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewHistoryDetails.Location = new System.Drawing.Point(12, 12);
            this.dataGridViewHistoryDetails.Name = "dataGridViewHistoryDetails";
            this.dataGridViewHistoryDetails.Size = new System.Drawing.Size(743, 436);
            this.dataGridViewHistoryDetails.TabIndex = 0;
            this.dataGridViewHistoryDetails.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewHistoryDetails_CellMouseDoubleClick);
            this.dataGridViewHistoryDetails.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dataGridViewHistoryDetails_DataBindingComplete);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonOK.Location = new System.Drawing.Point(346, 454);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // frmAssetHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(767, 487);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.dataGridViewHistoryDetails);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAssetHistory";
            this.ShowInTaskbar = false;
            this.Text = "SmartSystems Asset History";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewHistoryDetails)).EndInit();
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Literals are applied before the query, so a null string simply leaves the designer texts
        /// in place; getHistory runs every time, even for a null id.
        /// </summary>
        public frmAssetHistory(string literals, string id)
        {
            InitializeComponent();
            if (literals != null)
            {
                loadLiterals(literals);
            }
            getHistory(id);
        }

        private void loadLiterals(string literals)
        {
            StringReader stringReader = new StringReader(literals);
            XmlTextReader xmlReader = new XmlTextReader(stringReader);
            xmlReader.XmlResolver = null;

            // Elements outside the frmAssetHistory element are skipped. Inside it, every element
            // at any depth goes to processNode until its closing tag, or until the input ends if
            // that tag never comes.
            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "frmAssetHistory")
                {
                    while (xmlReader.Read())
                    {
                        switch (xmlReader.NodeType)
                        {
                            case XmlNodeType.Element:
                                processNode(xmlReader);
                                break;
                            case XmlNodeType.EndElement:
                                if (xmlReader.Name == "frmAssetHistory")
                                {
                                    return;
                                }
                                break;
                        }
                    }
                }
            }
        }

        private void processNode(XmlTextReader xmlReader)
        {
            // Only Title and ButtonText_OK are used, and other names are ignored; ReadString takes
            // the element's text, so <Title>History</Title> sets the caption to History.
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

		private void getHistory(string id)
		{
            // Rows come back in ascending ServerTimeStamp order. A quote in the id is doubled, so
            // ab'c becomes ab''c and the whole id stays inside one SQL literal.
            string query = "select UniqueID, HistoryID, ServerTimeStamp, AssetMessage " + "from AssetHistory where UniqueID = '" + (id ?? string.Empty).Replace("'", "''") + "' order by ServerTimeStamp";

            DataTable assetdata = new DataTable();
            Global.DBReader.Query(query);
            Global.DBReader.ReadTable(assetdata);

			dataGridViewHistoryDetails.DataSource = assetdata;
		}

        // The grid can build its columns again when the form is shown, so their settings are
        // made each time a binding completes.
        private void dataGridViewHistoryDetails_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            dataGridViewHistoryDetails.Columns["HistoryID"].HeaderText = "History ID";
            dataGridViewHistoryDetails.Columns["UniqueID"].HeaderText = "Unique ID";
            dataGridViewHistoryDetails.Columns["ServerTimeStamp"].HeaderText = "Server Time Stamp";
            dataGridViewHistoryDetails.Columns["AssetMessage"].HeaderText = "Asset Message";


			dataGridViewHistoryDetails.Columns["HistoryID"].Width = 150;
			dataGridViewHistoryDetails.Columns["UniqueID"].Width = 150;
			dataGridViewHistoryDetails.Columns["ServerTimeStamp"].Width = 130;
			dataGridViewHistoryDetails.Columns["AssetMessage"].Width = 1400;

			dataGridViewHistoryDetails.Columns["HistoryID"].Visible = false;
			dataGridViewHistoryDetails.Columns["UniqueID"].Visible = false;
		}

        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void dataGridViewHistoryDetails_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == 3 && e.RowIndex >= 0 && e.RowIndex <= dataGridViewHistoryDetails.Rows.Count - 1)
            {
                frmAssetHistoryDetail frmTemp = new frmAssetHistoryDetail(dataGridViewHistoryDetails.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString());
                frmTemp.ShowDialog(this);
                frmTemp.Dispose();
            }
        }
	}
}
