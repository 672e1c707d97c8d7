/*
 * Collects one search condition for a named attribute. The caller sets AttributeName, and
 * optionally AttributeValue and ComparisonStr, then shows the form modally and on OK reads
 * Comparison and AttributeValue. An optional XML string replaces the captions and comparison texts
 * before the constructor builds comparisonList, which pairs each shown text with an operator
 * token. Load fills the read-only name box and fills the combo box from that list, so combo index
 * i stands for comparisonList[i]. Add, or Enter in the value box, checks that a value was typed
 * before closing with OK.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;

namespace Intermec.Application.SmartSystems.AssetViewer
{
	public class frmTemplateAttributeEntry : System.Windows.Forms.Form
	{
		/// <summary>
		/// The form sets this only when Add succeeds; after Cancel it keeps whatever value it had
		/// before.
		/// </summary>
		public COMPARISONLIST Comparison;

		/// <summary>
		/// Only Load reads this, so it has to be set before the form is shown.
		/// </summary>
		public string AttributeName = string.Empty;
		/// <summary>
		/// Pre-fills the value box when not empty, and holds the typed value after Add.
		/// </summary>
		public string AttributeValue = string.Empty;
		/// <summary>
		/// An operator token, such as "&gt;=", whose entry is preselected; an empty or unknown
		/// token selects the first entry.
		/// </summary>
		public string ComparisonStr = string.Empty;

		/// <summary>
		/// Entries are added once, in the constructor. Their order sets the combo order and is what
		/// SelectedIndex indexes into.
		/// </summary>
		private ArrayList comparisonList;

		private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelAttribute;
        private System.Windows.Forms.TextBox textBoxAttribute;
        private System.Windows.Forms.TextBox textBoxAttributeValue;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Label labelValue;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ComboBox comboBoxComparison;

		/// <summary>
		/// Default texts that processNode may replace. The constructor passes them to
		/// comparisonList right after that, so assigning these fields later would not change the
		/// combo box.
		/// </summary>
		private string entryError = "You must enter a value to compare to.";
		private string comparisonEquals = "Equals";
		private string comparisonNotEqual = "Does not equal";
		private string comparisonGreaterThan = "Is greater than";
		private string comparisonGreaterThanEqual = "Is greater than or equal";
		private string comparisonLessThan = "Is less than";
		private string comparisonLessThanEqual = "Is less than or equal";
		private string comparisonBegins = "Begins with";
		private string comparisonNotBegins = "Does not begin with";
		private string comparisonEnds = "Ends with";
		private string comparisonNotEnds = "Does not end with";
		private string comparisonContains = "Contains";
		private string comparisonNotContains = "Does not contain";

        /// <summary>
        /// Pairs the text shown to the user with the operator token the caller gets back, such as
        /// "Is greater than" with "&gt;".
        /// </summary>
        public class COMPARISONLIST
        {
            /// <summary>
            /// Shown in the combo box; it may come from the literals.
            /// </summary>
            public string comparisonText;
            /// <summary>
            /// The token returned to the caller and compared with ComparisonStr.
            /// </summary>
            public string comparisonString;

            public COMPARISONLIST(string text, string str)
            {
                comparisonText = text;
                comparisonString = str;
            }
        }

        public frmTemplateAttributeEntry(string literals)
        {
            InitializeComponent();

            // This has to stay before the list is built: each COMPARISONLIST keeps the text it was
            // given, so literals loaded afterwards would not be shown.
            if (literals != null)
            {
                loadLiterals(literals);
            }

            comparisonList = new ArrayList();
            comparisonList.Add(new COMPARISONLIST(comparisonEquals, "="));
            comparisonList.Add(new COMPARISONLIST(comparisonNotEqual, "<>"));
            comparisonList.Add(new COMPARISONLIST(comparisonGreaterThan, ">"));
            comparisonList.Add(new COMPARISONLIST(comparisonGreaterThanEqual, ">="));
            comparisonList.Add(new COMPARISONLIST(comparisonLessThan, "<"));
            comparisonList.Add(new COMPARISONLIST(comparisonLessThanEqual, "<="));
            comparisonList.Add(new COMPARISONLIST(comparisonBegins, "begins"));
            comparisonList.Add(new COMPARISONLIST(comparisonNotBegins, "not begins"));
            comparisonList.Add(new COMPARISONLIST(comparisonEnds, "ends"));
            comparisonList.Add(new COMPARISONLIST(comparisonNotEnds, "not ends"));
            comparisonList.Add(new COMPARISONLIST(comparisonContains, "contains"));
            comparisonList.Add(new COMPARISONLIST(comparisonNotContains, "not contains"));
        }

        private void loadLiterals(string literals)
        {
            StringReader stringReader = new StringReader(literals);
            XmlTextReader xmlReader = new XmlTextReader(stringReader);
            xmlReader.XmlResolver = null;

            while (xmlReader.Read())
            {
                // Only elements inside a frmTemplateAttributeEntry element are processed. The loop
                // returns at that element's closing tag; without one it reads to the end of the
                // input.
                if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "frmTemplateAttributeEntry")
                {
                    while (xmlReader.Read())
                    {
                        switch (xmlReader.NodeType)
                        {
                            case XmlNodeType.Element:
                                processNode(xmlReader);
                                break;
                            case XmlNodeType.EndElement:
                                if (xmlReader.Name == "frmTemplateAttributeEntry")
                                {
                                    return;
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unknown element names are skipped. ReadString stops at the first child element, so an
        /// element with child elements gives only the text before it.
        /// </summary>
        private void processNode(XmlTextReader xmlReader)
        {
            switch (xmlReader.Name.ToString())
            {
                case "Button_Add":
                    buttonAdd.Text = xmlReader.ReadString();
                    break;
                case "Button_Cancel":
                    buttonCancel.Text = xmlReader.ReadString();
                    break;
                case "LabelText_Attribute":
                    labelAttribute.Text = xmlReader.ReadString();
                    break;
                case "LabelText_Value":
                    labelValue.Text = xmlReader.ReadString();
                    break;
                case "Title":
                    this.Text = xmlReader.ReadString();
                    break;
                case "EntryError":
                    entryError = xmlReader.ReadString();
                    break;
                case "ComparisonEquals":
                    comparisonEquals = xmlReader.ReadString();
                    break;
                case "ComparisonNotEqual":
                    comparisonNotEqual = xmlReader.ReadString();
                    break;
                case "ComparisonGreaterThan":
                    comparisonGreaterThan = xmlReader.ReadString();
                    break;
                case "ComparisonGreaterThanEqual":
                    comparisonGreaterThanEqual = xmlReader.ReadString();
                    break;
                case "ComparisonLessThan":
                    comparisonLessThan = xmlReader.ReadString();
                    break;
                // The key for the less-than-or-equal text is matched exactly as
                // ComparisonLessThenEqual.
                case "ComparisonLessThenEqual":
                    comparisonLessThanEqual = xmlReader.ReadString();
                    break;
                case "ComparisonBegins":
                    comparisonBegins = xmlReader.ReadString();
                    break;
                case "ComparisonNotBegins":
                    comparisonNotBegins = xmlReader.ReadString();
                    break;
                case "ComparisonEnds":
                    comparisonEnds = xmlReader.ReadString();
                    break;
                case "ComparisonNotEnds":
                    comparisonNotEnds = xmlReader.ReadString();
                    break;
                case "ComparisonContains":
                    comparisonContains = xmlReader.ReadString();
                    break;
                case "ComparisonNotContains":
                    comparisonNotContains = xmlReader.ReadString();
                    break;
            }
        }

        private void frmTemplateAttributeEntry_Load(object sender, System.EventArgs e)
        {
            textBoxAttribute.Text = AttributeName;
            // An empty AttributeValue leaves the box with its empty designer text.
            if (AttributeValue != string.Empty)
            {
                textBoxAttributeValue.Text = AttributeValue;
            }
            foreach (COMPARISONLIST dataEntry in comparisonList)
            {
                comboBoxComparison.Items.Add(dataEntry.comparisonText);
            }
            if (ComparisonStr != string.Empty)
            {
                int comparisonNum = 0;
                // Items.Count equals the list's count here, because the items were just added from
                // that list in order. For example, ">=" is found at i = 3, Is greater than or
                // equal.
                for (int i = 0; i < comboBoxComparison.Items.Count; i++)
                {
                    COMPARISONLIST temp = (COMPARISONLIST)comparisonList[i];
                    if (temp.comparisonString == ComparisonStr)
                    {
                        comparisonNum = i;
                        break;
                    }
                }
                comboBoxComparison.SelectedIndex = comparisonNum;
            }
            else
            {
                comboBoxComparison.SelectedIndex = 0;
            }
        }

        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            // Any non-empty text passes, even a single space; when this check fails, the form
            // stays open.
            if (textBoxAttributeValue.Text.Length < 1)
            {
                MessageBox.Show(entryError);
                return;
            }
            // SelectedIndex is not -1 here, since Load always selects an entry and the
            // DropDownList style allows no typed text.
            Comparison = (COMPARISONLIST)comparisonList[comboBoxComparison.SelectedIndex];
            AttributeValue = textBoxAttributeValue.Text;

            // On a modal form this closes it and makes ShowDialog return OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // Comparison and AttributeValue are left as they were.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void textBoxAttributeValue_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Character 13 is the carriage return sent by Enter. Marking it handled keeps it out
            // of the text box, and Add runs with its usual validation.
            if (e.KeyChar == 13)
            {
                buttonAdd_Click(sender, e);
                e.Handled = true;
            }
        }

		/// <summary>
		/// Disposes the designer's component container, if there is one, before the base form
		/// releases its controls.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTemplateAttributeEntry));
            this.labelAttribute = new System.Windows.Forms.Label();
            this.textBoxAttribute = new System.Windows.Forms.TextBox();
            this.textBoxAttributeValue = new System.Windows.Forms.TextBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.labelValue = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.comboBoxComparison = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // labelAttribute
            // 
            this.labelAttribute.AutoSize = true;
            this.labelAttribute.Location = new System.Drawing.Point(7, 35);
            this.labelAttribute.Name = "labelAttribute";
            this.labelAttribute.Size = new System.Drawing.Size(49, 13);
            this.labelAttribute.TabIndex = 4;
            this.labelAttribute.Text = "Attribute:";
            // 
            // textBoxAttribute
            // 
            this.textBoxAttribute.Location = new System.Drawing.Point(75, 35);
            this.textBoxAttribute.Name = "textBoxAttribute";
            this.textBoxAttribute.ReadOnly = true;
            this.textBoxAttribute.Size = new System.Drawing.Size(120, 20);
            this.textBoxAttribute.TabIndex = 5;
            // 
            // textBoxAttributeValue
            // 
            this.textBoxAttributeValue.Location = new System.Drawing.Point(270, 76);
            this.textBoxAttributeValue.Name = "textBoxAttributeValue";
            this.textBoxAttributeValue.Size = new System.Drawing.Size(149, 20);
            this.textBoxAttributeValue.TabIndex = 0;
            this.textBoxAttributeValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAttributeValue_KeyPress);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(252, 120);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 2;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // labelValue
            // 
            this.labelValue.AutoSize = true;
            this.labelValue.Location = new System.Drawing.Point(227, 78);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(37, 13);
            this.labelValue.TabIndex = 9;
            this.labelValue.Text = "Value:";
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(346, 119);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // comboBoxComparison
            // 
            this.comboBoxComparison.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxComparison.FormattingEnabled = true;
            this.comboBoxComparison.Location = new System.Drawing.Point(10, 75);
            this.comboBoxComparison.Name = "comboBoxComparison";
            this.comboBoxComparison.Size = new System.Drawing.Size(185, 21);
            this.comboBoxComparison.TabIndex = 10;
            // 
            // frmTemplateAttributeEntry
            // 
            this.ClientSize = new System.Drawing.Size(464, 165);
            this.Controls.Add(this.comboBoxComparison);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.textBoxAttributeValue);
            this.Controls.Add(this.textBoxAttribute);
            this.Controls.Add(this.labelAttribute);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTemplateAttributeEntry";
            this.ShowIcon = false;
            this.Text = "SmartSystems Asset  Viewer - Search Field Selector";
            this.Load += new System.EventHandler(this.frmTemplateAttributeEntry_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
