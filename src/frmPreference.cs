/*
 * Shows a dialog that edits how many months of asset history are kept, stored as the DWORD
 * AutoDeleteValue under a local-machine registry key, with 0 meaning auto-delete is off. The
 * constructor applies optional XML captions, reads the registry value (or creates it as 0), sets
 * the check box and spinner from it, then opens an API session and records whether Connect
 * returned 0. OK sends a config message through that session when connected, writes the registry,
 * and sets the dialog result. Abort tells the caller there was no working connection.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

using Intermec.DeviceManagement.SmartSystem;

namespace Intermec.Application.SmartSystems.AssetViewer
{
	/// <summary>
	/// Summary description for Preference.
	/// </summary>
	public class frmPreference : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox txtPref;
		private System.Windows.Forms.CheckBox ckbDelete;
		private System.Windows.Forms.NumericUpDown nudMonth;
		private System.Windows.Forms.Label lblMonth;
		/// <summary>
		/// Months read from the registry; zero or less leaves auto-delete unchecked and the spinner
		/// disabled.
		/// </summary>
		int month =0;
		public Intermec.DeviceManagement.SmartSystem.SS_ApiEx m_ssapi;
		string strKey = "SOFTWARE\\Intermec\\SmartSystem\\AssetDBServer";
		string processID;
		/// <summary>
		/// Default text, replaced when the literals contain an AutoDeleteError element.
		/// </summary>
		string error = "Auto Delete Value is missing";
		public bool m_connected;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmPreference(string literals)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			if (literals != null)
				loadLiterals(literals);

			// Read Auto-Delete Preference from registry
			try
			{
				RegistryKey rk = Registry.LocalMachine;
				RegistryKey rkSubKey = rk.OpenSubKey(strKey);
				// A missing key (null subkey), a missing value or a non-int value all throw here,
				// which sends control to the catch block with month still 0.
				month = (int)rkSubKey.GetValue("AutoDeleteValue");
				rkSubKey.Close();
			}
			catch 
			{
				// The registry key does not yet exist, disable the control by default.
				RegistryKey rk = Registry.LocalMachine;
				RegistryKey rkSubKey = rk.CreateSubKey(strKey);
				rkSubKey.SetValue("AutoDeleteValue", 0, RegistryValueKind.DWord);
				rkSubKey.Close();
			}

			// The control is disabled by default
			if (month <=0)
			{
				ckbDelete.Checked = false;
			}
			else
			{
				ckbDelete.Checked = true;
				nudMonth.Enabled = true;
				nudMonth.Value = month;
			}

			// The process id in hex, e.g. 4660 becomes "1234", gives each running instance its own
			// client name such as "AssetVwr1234".
			processID = Convert.ToString(System.Diagnostics.Process.GetCurrentProcess().Id, 16);
			m_ssapi = new Intermec.DeviceManagement.SmartSystem.SS_ApiEx("AssetVwr" + processID);

			uint ret;
			try
			{
				m_ssapi.Init(System.Text.Encoding.UTF8.GetBytes("<SS_API_KEY>"));
				ret = m_ssapi.Connect(30000);

				// Only a return of 0 counts as connected; the named code and every other code both
				// leave m_connected false.
				switch (ret)
				{
					case 0:
						m_connected = true;
						break;
					case 0xC16E0030:
						m_connected = false;
						break;
					default:
						m_connected = false;
						break;
				}
			}
			catch
			{
				m_connected = false;
			}
		}

		/// <summary>
		/// Cancel Button event handler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Abort instead of Cancel lets the caller tell that the session never connected.
			if (m_connected)
				DialogResult = DialogResult.Cancel;
			else
				DialogResult = DialogResult.Abort;
		}
		private void loadLiterals(string literals)
		{
			StringReader sr = new StringReader(literals);
		
			XmlTextReader xmlReader = new XmlTextReader(sr);

			// Read the xml text reader until you hit the end.
			while(xmlReader.Read()) 
			{
				// if it is an element..
				if (xmlReader.NodeType == XmlNodeType.Element) 
				{
					// Only the children of the frmPreference element are applied; elements before
					// it are skipped, and reading stops at its end tag.
					if (xmlReader.Name == "frmPreference") 
					{
						while (xmlReader.Read())
						{
							switch(xmlReader.NodeType)
							{
								case(XmlNodeType.Element):
									processNode(xmlReader);
									
									break;
								case (XmlNodeType.EndElement):
									if (xmlReader.Name == "frmPreference")
										return;
									break;
							}
						}
					}
				}
			}      

		}
		/// <summary>
		/// Element names not listed below are ignored, so their controls keep their designer text.
		/// </summary>
		private void processNode(XmlTextReader xmlReader)
		{
			switch(xmlReader.Name.ToString())
			{
				case ("TextBoxText_Pref"):
					// ReadString stops on the element's end tag, so the outer loop's Read moves on
					// to the following node.
					txtPref.Text = xmlReader.ReadString();
					break;
				case ("Title"):
					this.Text = xmlReader.ReadString();
					break;
				case ("LabelText_Month"):
					lblMonth.Text = xmlReader.ReadString();
					break;
				case ("ButtonText_OK"):
					btnOK.Text = xmlReader.ReadString();
					break;
				case ("ButtonText_Cancel"):
					btnCancel.Text = xmlReader.ReadString();
					break;
				case ("CheckBoxText_Delete"):
					ckbDelete.Text = xmlReader.ReadString();
					break;
				case ("AutoDeleteError"):
					error = xmlReader.ReadString();
					break;
			}
		}
		#region Windows.Forms Generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.txtPref = new System.Windows.Forms.TextBox();
			this.ckbDelete = new System.Windows.Forms.CheckBox();
			this.nudMonth = new System.Windows.Forms.NumericUpDown();
			this.lblMonth = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nudMonth)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(57, 149);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(172, 149);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// txtPref
			// 
			this.txtPref.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtPref.Location = new System.Drawing.Point(12, 12);
			this.txtPref.Multiline = true;
			this.txtPref.Name = "txtPref";
			this.txtPref.ReadOnly = true;
			this.txtPref.Size = new System.Drawing.Size(286, 49);
			this.txtPref.TabIndex = 2;
			this.txtPref.TabStop = false;
			this.txtPref.Text = "It is recommended that you auto-delete old Asset history to save disk space.";
			// 
			// ckbDelete
			// 
			this.ckbDelete.AutoSize = true;
			this.ckbDelete.Location = new System.Drawing.Point(57, 67);
			this.ckbDelete.Name = "ckbDelete";
			this.ckbDelete.Size = new System.Drawing.Size(171, 17);
			this.ckbDelete.TabIndex = 3;
			this.ckbDelete.Text = "Delete asset history older than:";
			this.ckbDelete.UseVisualStyleBackColor = true;
			this.ckbDelete.CheckedChanged += new System.EventHandler(this.ckbDelete_CheckedChanged);
			// 
			// nudMonth
			// 
			this.nudMonth.Enabled = false;
			this.nudMonth.Location = new System.Drawing.Point(57, 90);
			this.nudMonth.Maximum = new decimal(new int[] {
            13,
            0,
            0,
            0});
			this.nudMonth.Name = "nudMonth";
			this.nudMonth.Size = new System.Drawing.Size(45, 20);
			this.nudMonth.TabIndex = 4;
			this.nudMonth.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
			this.nudMonth.ValueChanged += new System.EventHandler(this.nudMonth_ValueChanged);
			// 
			// lblMonth
			// 
			this.lblMonth.AutoSize = true;
			this.lblMonth.Location = new System.Drawing.Point(103, 97);
			this.lblMonth.Name = "lblMonth";
			this.lblMonth.Size = new System.Drawing.Size(47, 13);
			this.lblMonth.TabIndex = 5;
			this.lblMonth.Text = "month(s)";
			// 
			// frmPreference
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(310, 190);
			this.Controls.Add(this.lblMonth);
			this.Controls.Add(this.nudMonth);
			this.Controls.Add(this.ckbDelete);
			this.Controls.Add(this.txtPref);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPreference";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "SmartSystems Asset Server Preferences";
			((System.ComponentModel.ISupportInitialize)(this.nudMonth)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			string  strSOAP;
			// With the box checked and the spinner at 6, the field text is "6"; unchecked always
			// sends 0.
			if (ckbDelete.Checked)
				strSOAP = "<Subsystem Name=\"SS_ASSET_DB\"><Group Name=\"configMsg\"><Field Name=\"autoDeleteValue\">" + nudMonth.Value + "</Field></Group></Subsystem>";
			else
				strSOAP = "<Subsystem Name=\"SS_ASSET_DB\"><Group Name=\"configMsg\"><Field Name=\"autoDeleteValue\">0</Field></Group></Subsystem>";

			if (m_connected)
			{
				try
				{
					m_ssapi.DoAction("LOCALHOST", "Notify", strSOAP, "SS_Asset_DB");
				}
				catch
				{
					// A failed notify sets Abort here, which the assignment below keeps, so the
					// caller reports it once the registry is written.
					DialogResult = DialogResult.Abort;
				}
			}

			// Save Auto-Delete monthly value 
			RegistryKey rk = Registry.LocalMachine;
			// CreateSubKey opens the key if it exists, so this step works whether or not the
			// constructor created it.
			RegistryKey rkSubKey = rk.CreateSubKey(strKey);

			// If the control is disabled, then 0 value is set for the AutoDelete month value
			if (ckbDelete.Checked)
			{
				rkSubKey.SetValue("AutoDeleteValue", nudMonth.Value, RegistryValueKind.DWord);
			}
			else
				rkSubKey.SetValue("AutoDeleteValue", 0, RegistryValueKind.DWord);
			rkSubKey.Close();

			// OK is set only when the notify did not fail, so a failure still closes the dialog
			// with Abort.
			if (DialogResult != DialogResult.Abort)
				DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Unchecking only disables the spinner and keeps its value, which comes back when the box
		/// is checked again.
		/// </summary>
		private void ckbDelete_CheckedChanged(object sender, System.EventArgs e)
		{
			if (ckbDelete.Checked)
				nudMonth.Enabled = true;
			else
				nudMonth.Enabled = false;

		}

		/// <summary>
		/// The spinner allows 0 to 13, one step past each end of 1 to 12, so these checks make the
		/// arrows wrap around: 12 up becomes 13 then 1, and 1 down becomes 0 then 12. Setting Value
		/// here raises this event again, but 1 and 12 match neither check, so it stops.
		/// </summary>
		private void nudMonth_ValueChanged(object sender, System.EventArgs e)
		{
			// highest value is 12
			if (nudMonth.Value == 13)
				nudMonth.Value = 1;
			// lowest value is 1
			if (nudMonth.Value == 0)
				nudMonth.Value = 12;
		}

	}
}
