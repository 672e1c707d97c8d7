/*
 * A Windows Forms dialog for building a named asset search and storing it in the database. The
 * left tree lists attributes grouped under their object hierarchy, and the right tree holds the
 * chosen comparisons. A read-only text box shows them as one sentence. The constructor applies
 * optional XML literals that replace label and message texts. Load fills the object combo, which
 * rebuilds the left tree, and for a non-negative device id it reloads saved comparisons. Add and
 * edit insert a leaf "'name' comparison value" under copies of its ancestor nodes, merging by key.
 * Save writes one attribute value per leaf through the shared Global.DBReader, always as a Query
 * followed by a Read or Execute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace Intermec.Application.SmartSystems.AssetViewer
{
    /// <summary>
    /// Modal form: the caller reads DialogResult, and Save or Cancel set it. Both trees store
    /// database ids in TreeNode.ImageIndex rather than image positions. On the left, an attribute
    /// leaf holds its AttributeId. Group nodes hold object ids.
    /// </summary>
    public class frmTemplateEntry : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonRemove;
        private System.Windows.Forms.Label labelSelectedAttributes;
        private System.Windows.Forms.Label labelAvailableAttributes;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textBoxReportText;
        private System.Windows.Forms.Label labelTemplateName;
        private System.Windows.Forms.TextBox textBoxTemplateName;
        private System.Windows.Forms.Button buttonSaveAs;
        private System.Windows.Forms.ComboBox comboBoxAttributeType;
        private System.Windows.Forms.Label labelAttributeType;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.TreeView treeViewAttributes;
        private System.Windows.Forms.TreeView treeViewAttributeComparisons;

        /// <summary>
        /// Id of the Devices row that stores this search. -1 means a new search: Load then skips
        /// loading comparisons, and Save creates a row before writing. Save overwrites it with the
        /// new row's id.
        /// </summary>
        int DeviceId = -1;

        /// <summary>
        /// Name the search was loaded or last saved under. Save compares the typed name with it, so
        /// an edit may keep its own name while a differing name must be unused.
        /// </summary>
        public string SearchName = string.Empty;

        /// <summary>
        /// Prefix of the summary sentence; RecreateAttributesLabel starts from it on every rebuild.
        /// </summary>
        string runReport = "Run Search of all assets where: ";
        /// <summary>
        /// Separator appended before each comparison after the first in the summary.
        /// </summary>
        string andText = "and ";
        /// <summary>
        /// First entry of the object combo; SetAttributesList compares the selection with it to
        /// decide whether to filter by object name.
        /// </summary>
        string allText = "All";

        /// <summary>
        /// Message texts that processNode can replace from the literals XML.
        /// attributeSelectionError3 has no matching case there, so it keeps this text.
        /// </summary>
        string errorTitle = "Error";
        string templateNameError = "Error: The search name field must be filled in.";
        string templateNameFormatError = "Error: The search name field contains invalid characters.";
        string templateNameDuplicateError = "Error: The search name entered already exists.";
        string attributeSelectionError = "You must first select the attribute you would like to add.";
        string attributeSelectionError1 = "You must select an attribute and not a group.";
        string attributeSelectionError2 = "That attribute has already been added to the criteria.";
        string attributeSelectionError3 = "You must first select the attribute you would like to edit.";
        string saveReportTitle = "Save Search";
        string saveReportText = "Search saved.";
        /// <summary>
        /// Format string: {0} receives the search name and {1} the exception message.
        /// </summary>
        string saveTemplateError = "Error Saving the template '{0}': {1}";

        /// <summary>
        /// Raw literals XML, kept so the attribute-entry and save-as dialogs can be built with the
        /// same texts.
        /// </summary>
        private string literals;

        /// <summary>
        /// deviceId is -1 for a new search, or the Devices id of a saved one to edit. literals may
        /// be null, which keeps the built-in texts.
        /// </summary>
        public frmTemplateEntry(string literals, int deviceId)
        {
            InitializeComponent();
            
            this.literals = literals;
            DeviceId = deviceId;
            
            // This is set before loadLiterals runs, so a replaced RunReportText first shows when
            // RecreateAttributesLabel rebuilds the text.
            textBoxReportText.Text = runReport;
            
            if (literals != null)
            {
                loadLiterals(literals);
            }

        }

        /// <summary>
        /// Disposes the designer container, which owns the context menu, and then the form's own
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. The Delete menu item and the "&lt;" button share buttonRemove_Click.
        /// Double-clicking the left tree adds and double-clicking the right tree removes. The
        /// context menu is attached only to the comparisons tree.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTemplateEntry));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.labelSelectedAttributes = new System.Windows.Forms.Label();
            this.labelAvailableAttributes = new System.Windows.Forms.Label();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxReportText = new System.Windows.Forms.TextBox();
            this.labelTemplateName = new System.Windows.Forms.Label();
            this.textBoxTemplateName = new System.Windows.Forms.TextBox();
            this.buttonSaveAs = new System.Windows.Forms.Button();
            this.comboBoxAttributeType = new System.Windows.Forms.ComboBox();
            this.labelAttributeType = new System.Windows.Forms.Label();
            this.treeViewAttributes = new System.Windows.Forms.TreeView();
            this.treeViewAttributeComparisons = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(106, 48);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(105, 22);
            this.editToolStripMenuItem.Text = "Edit";
            this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(105, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(335, 102);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(39, 23);
            this.buttonAdd.TabIndex = 3;
            this.buttonAdd.Text = ">";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(335, 131);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(39, 23);
            this.buttonRemove.TabIndex = 4;
            this.buttonRemove.Text = "<";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // labelSelectedAttributes
            // 
            this.labelSelectedAttributes.AutoSize = true;
            this.labelSelectedAttributes.Location = new System.Drawing.Point(376, 69);
            this.labelSelectedAttributes.Name = "labelSelectedAttributes";
            this.labelSelectedAttributes.Size = new System.Drawing.Size(167, 13);
            this.labelSelectedAttributes.TabIndex = 8;
            this.labelSelectedAttributes.Text = "Selected Attributes to compare to:";
            // 
            // labelAvailableAttributes
            // 
            this.labelAvailableAttributes.AutoSize = true;
            this.labelAvailableAttributes.Location = new System.Drawing.Point(26, 69);
            this.labelAvailableAttributes.Name = "labelAvailableAttributes";
            this.labelAvailableAttributes.Size = new System.Drawing.Size(193, 13);
            this.labelAvailableAttributes.TabIndex = 9;
            this.labelAvailableAttributes.Text = "Available Attributes to compare against:";
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSave.Location = new System.Drawing.Point(422, 697);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 6;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.Location = new System.Drawing.Point(606, 697);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBoxReportText
            // 
            this.textBoxReportText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxReportText.Location = new System.Drawing.Point(27, 622);
            this.textBoxReportText.Multiline = true;
            this.textBoxReportText.Name = "textBoxReportText";
            this.textBoxReportText.ReadOnly = true;
            this.textBoxReportText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxReportText.Size = new System.Drawing.Size(654, 69);
            this.textBoxReportText.TabIndex = 13;
            this.textBoxReportText.TabStop = false;
            // 
            // labelTemplateName
            // 
            this.labelTemplateName.AutoSize = true;
            this.labelTemplateName.Location = new System.Drawing.Point(26, 13);
            this.labelTemplateName.Name = "labelTemplateName";
            this.labelTemplateName.Size = new System.Drawing.Size(75, 13);
            this.labelTemplateName.TabIndex = 15;
            this.labelTemplateName.Text = "Search Name:";
            // 
            // textBoxTemplateName
            // 
            this.textBoxTemplateName.Location = new System.Drawing.Point(146, 13);
            this.textBoxTemplateName.Name = "textBoxTemplateName";
            this.textBoxTemplateName.Size = new System.Drawing.Size(275, 20);
            this.textBoxTemplateName.TabIndex = 0;
            // 
            // buttonSaveAs
            // 
            this.buttonSaveAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSaveAs.Location = new System.Drawing.Point(511, 697);
            this.buttonSaveAs.Name = "buttonSaveAs";
            this.buttonSaveAs.Size = new System.Drawing.Size(75, 23);
            this.buttonSaveAs.TabIndex = 7;
            this.buttonSaveAs.Text = "Save As";
            this.buttonSaveAs.UseVisualStyleBackColor = true;
            this.buttonSaveAs.Click += new System.EventHandler(this.buttonSaveAs_Click);
            // 
            // comboBoxAttributeType
            // 
            this.comboBoxAttributeType.FormattingEnabled = true;
            this.comboBoxAttributeType.Location = new System.Drawing.Point(146, 39);
            this.comboBoxAttributeType.Name = "comboBoxAttributeType";
            this.comboBoxAttributeType.Size = new System.Drawing.Size(275, 21);
            this.comboBoxAttributeType.TabIndex = 1;
            this.comboBoxAttributeType.SelectedIndexChanged += new System.EventHandler(this.comboBoxAttributeType_SelectedIndexChanged);
            // 
            // labelAttributeType
            // 
            this.labelAttributeType.AutoSize = true;
            this.labelAttributeType.Location = new System.Drawing.Point(27, 39);
            this.labelAttributeType.Name = "labelAttributeType";
            this.labelAttributeType.Size = new System.Drawing.Size(106, 13);
            this.labelAttributeType.TabIndex = 18;
            this.labelAttributeType.Text = "Display Attributes for:";
            // 
            // treeViewAttributes
            // 
            this.treeViewAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.treeViewAttributes.HotTracking = true;
            this.treeViewAttributes.Location = new System.Drawing.Point(27, 85);
            this.treeViewAttributes.Name = "treeViewAttributes";
            this.treeViewAttributes.Size = new System.Drawing.Size(300, 531);
            this.treeViewAttributes.TabIndex = 19;
            this.treeViewAttributes.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeViewAttributes_MouseDoubleClick);
            // 
            // treeViewAttributeComparisons
            // 
            this.treeViewAttributeComparisons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewAttributeComparisons.ContextMenuStrip = this.contextMenuStrip1;
            this.treeViewAttributeComparisons.FullRowSelect = true;
            this.treeViewAttributeComparisons.HideSelection = false;
            this.treeViewAttributeComparisons.HotTracking = true;
            this.treeViewAttributeComparisons.Location = new System.Drawing.Point(379, 85);
            this.treeViewAttributeComparisons.Name = "treeViewAttributeComparisons";
            this.treeViewAttributeComparisons.Size = new System.Drawing.Size(300, 531);
            this.treeViewAttributeComparisons.TabIndex = 20;
            this.treeViewAttributeComparisons.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeViewAttributeComparisons_MouseDoubleClick);
            this.treeViewAttributeComparisons.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeViewAttributeComparisons_MouseUp);
            // 
            // frmTemplateEntry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(693, 732);
            this.Controls.Add(this.treeViewAttributeComparisons);
            this.Controls.Add(this.treeViewAttributes);
            this.Controls.Add(this.labelAttributeType);
            this.Controls.Add(this.comboBoxAttributeType);
            this.Controls.Add(this.buttonSaveAs);
            this.Controls.Add(this.textBoxTemplateName);
            this.Controls.Add(this.labelTemplateName);
            this.Controls.Add(this.textBoxReportText);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.labelAvailableAttributes);
            this.Controls.Add(this.labelSelectedAttributes);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonAdd);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmTemplateEntry";
            this.ShowInTaskbar = false;
            this.Text = "SmartSystems Asset Viewer - Asset Search";
            this.Load += new System.EventHandler(this.frmTemplateEntry_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Functions

        /// <summary>
        /// Scans for the first frmTemplateEntry element and passes each element inside it to
        /// processNode. It returns at that element's end tag. Without such an element the reader
        /// runs to the end and nothing changes.
        /// </summary>
        private void loadLiterals(string literals)
        {
            StringReader strreader = new StringReader(literals);
            XmlTextReader xmlReader = new XmlTextReader(strreader);
            // With no resolver, external entities or DTDs referenced by the XML are not fetched.
            xmlReader.XmlResolver = null;

            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "frmTemplateEntry")
                {
                    // The inner loop shares the same reader, so processNode's ReadString advances
                    // the position the loop continues from.
                    while (xmlReader.Read())
                    {
                        switch(xmlReader.NodeType)
                        {
                            case XmlNodeType.Element:
                                processNode(xmlReader);
                                break;

                            case XmlNodeType.EndElement:
                                // Only the frmTemplateEntry end tag stops the scan; end tags of
                                // the child elements fall through.
                                if (xmlReader.Name == "frmTemplateEntry")
                                    return;
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps one child element name to a control text or message field. Unknown names are
        /// ignored, and the reader is left where it is for the caller's loop.
        /// </summary>
        private void processNode(XmlTextReader xmlReader)
        {
            switch (xmlReader.Name.ToString())
            {
                case "LabelText_TemplateName":
                    // ReadString returns the element's text content and moves the reader past it.
                    labelTemplateName.Text = xmlReader.ReadString();
                    break;
                case "LabelText_AttributesType":
                    labelAttributeType.Text = xmlReader.ReadString();
                    break;
                case "LabelText_AvailableAttributes":
                    labelAvailableAttributes.Text = xmlReader.ReadString();
                    break;
                case "LabelText_SelectedAttributes":
                    labelSelectedAttributes.Text = xmlReader.ReadString();
                    break;
                case "Button_Add":
                    buttonAdd.Text = xmlReader.ReadString();
                    break;
                case "Button_Remove":
                    buttonRemove.Text = xmlReader.ReadString();
                    break;
                case "Button_Save":
                    buttonSave.Text = xmlReader.ReadString();
                    break;
                case "Button_SaveAs":
                    buttonSaveAs.Text = xmlReader.ReadString();
                    break;
                case "Button_Cancel":
                    buttonCancel.Text = xmlReader.ReadString();
                    break;

                case "Title":
					this.Text = xmlReader.ReadString();
                    break;

                case "RunReportText":
                    runReport = xmlReader.ReadString();
                    break;
                case "AndText":
                    andText = xmlReader.ReadString();
                    break;
                case "AllText":
                    allText = xmlReader.ReadString();
                    break;


                case "ErrorTitle":
                    errorTitle = xmlReader.ReadString();
                    break;
                case "TemplateNameError":
                    templateNameError = xmlReader.ReadString();
                    break;
                case "TemplateNameFormatError":
                    templateNameFormatError = xmlReader.ReadString();
                    break;
                case "TemplateNameDuplicateError":
                    templateNameDuplicateError = xmlReader.ReadString();
                    break;
                case "AttributeSelectionError":
                    attributeSelectionError = xmlReader.ReadString();
                    break;
                case "AttributeSelectionError1":
                    attributeSelectionError1 = xmlReader.ReadString();
                    break;
                case "AttributeSelectionError2":
                    attributeSelectionError2 = xmlReader.ReadString();
                    break;
                case "SaveReportTitle":
                    saveReportTitle = xmlReader.ReadString();
                    break;
                case "ReportSaveText":
                    saveReportText = xmlReader.ReadString();
                    break;
                case "SaveTemplateError":
                    saveTemplateError = xmlReader.ReadString();
                    break;

            }
        }

		
        /// <summary>
        /// Wraps treeNode in a new node for object parentId and recurses up through ParentObjectId.
        /// The result is the topmost ancestor with a single chain down to treeNode. For example,
        /// object C under B under A gives A &gt; B &gt; C &gt; node. It returns null when the query
        /// yields no row.
        /// </summary>
        private TreeNode AddParent(TreeNode treeNode, string parentId)
        {
            //Find next parent
            string queryString = string.Format("select ObjectName, ObjectId, ParentObjectId " +
    "from Objects where ObjectId = {0}", parentId);
            Global.DBReader.Query(queryString);
		   
            DataTable dt = new DataTable();
            dt.Clear();
			TreeNode rootNode = null;

            if (Global.DBReader.ReadTable(dt))
            {
                foreach (DataRow dataRow in dt.Rows)
                {
                    rootNode = new TreeNode();
                    rootNode.Text = rootNode.Name = dataRow["ObjectName"].ToString();
                    // Each ancestor stores its own object id here.
                    rootNode.ImageIndex = Convert.ToInt32(parentId);
                    rootNode.Nodes.Add(treeNode);
                    //Add parents of the node
                    if(!dataRow.IsNull("ParentObjectId"))
                        rootNode = AddParent(rootNode, dataRow["ParentObjectId"].ToString());
                }
            }
			
			return rootNode;
        }

        /// <summary>
        /// Rebuilds the left tree for the combo selection. Each row becomes a chain from the root
        /// ancestor down to the object and one attribute leaf. The chain is then merged: the walk
        /// descends while a node with the same Name exists, and the unmatched remainder is added
        /// there. For example, with A &gt; B &gt; Size present, the chain A &gt; B &gt; Color
        /// matches A and B and adds Color under B.
        /// </summary>
        private void SetAttributesList()
        {
            treeViewAttributes.BeginUpdate();

            this.treeViewAttributes.Nodes.Clear();

            string queryString;
            // Safe to read SelectedItem here because this runs from SelectedIndexChanged after
            // Load selects index 0.
            if (this.comboBoxAttributeType.SelectedItem.ToString() == allText)
            {
                queryString = "select DISTINCT a.AttributeName, a.AttributeID, o.ObjectName, o.ParentObjectId from Attributes a " +
					"\tjoin Objects o on a.ObjectID = o.ObjectID order by o.ObjectName, a.AttributeName";
            }
            else
            {
                // Apostrophes in the object name are doubled so the name stays inside its SQL
                // string literal.
                queryString = string.Format("select DISTINCT a.AttributeName, a.AttributeID, o.ObjectName, o.ParentObjectId from Attributes a " +
					"\tjoin Objects o on a.ObjectID = o.ObjectID where o.ObjectName = '{0}' order by o.ObjectName, a.AttributeName", 
					comboBoxAttributeType.SelectedItem.ToString().Replace("'", "''"));
            }
            Global.DBReader.Query(queryString);

            DataTable dt = new DataTable();
            if (Global.DBReader.ReadTable(dt))
            {
				TreeNode rootNode;
				TreeNodeCollection objNode;
				int nodeIndex;
				foreach (DataRow dataRow in dt.Rows)
                {
                    rootNode = new TreeNode();
                    rootNode.Text = rootNode.Name = dataRow["ObjectName"].ToString();
                    // The object node stores its parent's id, whereas AddParent nodes store their
                    // own id.
                    if (!dataRow.IsNull("ParentObjectId"))
                        rootNode.ImageIndex = Convert.ToInt32(dataRow["ParentObjectId"].ToString());

                    TreeNode objNodeNew = new TreeNode();
                    objNodeNew.Name = objNodeNew.Text = dataRow["AttributeName"].ToString();
                    objNodeNew.ImageIndex = Convert.ToInt32(dataRow["AttributeId"].ToString());
 
                    rootNode.Nodes.Add(objNodeNew);

                    // Objects with a parent get their ancestors wrapped around them; top-level
                    // objects stay as the chain head.
                    if(!dataRow.IsNull("ParentObjectId"))
                        rootNode = AddParent(rootNode, dataRow["ParentObjectId"].ToString());

                    objNode = this.treeViewAttributes.Nodes;

					nodeIndex = objNode.IndexOfKey(rootNode.Name);
					while (nodeIndex >= 0)
					{
						objNode = objNode[nodeIndex].Nodes;						
						// Stops the descent when the chain has no further node to match.
						if (rootNode.Nodes.Count > 0)
						{
							rootNode = rootNode.Nodes[0];
							nodeIndex = objNode.IndexOfKey(rootNode.Name);
						}
						else
						{
							nodeIndex = -1;
						}
					}               

					// Adds the first unmatched node of the chain, with everything still below it,
					// into the matched collection.
					objNode.Add(rootNode);

                }
                // EndUpdate runs on both branches so the tree is never left suspended.
                this.treeViewAttributes.ExpandAll();
                this.treeViewAttributes.EndUpdate();
                if (this.treeViewAttributes.Nodes.Count > 0)
                {
                    this.treeViewAttributes.SelectedNode = this.treeViewAttributes.Nodes[0];
                }
            }
            else
            {
                this.treeViewAttributes.EndUpdate();
            }
        }

        /// <summary>
        /// Fills the right tree with the saved comparisons of DeviceId. Each stored value is the
        /// comparison text Save wrote, for example "= 5". The leaf becomes "'Name' = 5", the same
        /// form buttonAdd_Click builds, and it carries the AttributeId in ImageIndex. Chains are
        /// merged into existing nodes by key, as in SetAttributesList.
        /// </summary>
        private void LoadAttributesSelectionList()
        {
			string queryString = string.Format(
@"select DISTINCT a.AttributeName, a.AttributeID, av.AttributeValue, o.ObjectName, o.ObjectID, o.ParentObjectID from AttributeValues av " +
					"join Attributes a on a.AttributeId = av.AttributeId " +
					"join Objects o on a.ObjectID = o.ObjectID " +
					"where av.AttributeValue is not NULL and av.DeviceId in (select deviceid from devices where DeviceId = {0}) " +
                    "order by o.ObjectName, o.ParentObjectID", DeviceId);

			Global.DBReader.Query(queryString);

            DataTable dt = new DataTable();
            if (Global.DBReader.ReadTable(dt))
            {
                this.treeViewAttributeComparisons.BeginUpdate();

                foreach (DataRow dataRow in dt.Rows)
                {
                    TreeNode rootNode = new TreeNode();
                    rootNode.Text = rootNode.Name = dataRow["ObjectName"].ToString();
                    if (!dataRow.IsNull("ParentObjectId"))
                        rootNode.ImageIndex = Convert.ToInt32(dataRow["ParentObjectId"].ToString());

                    TreeNode objNode = new TreeNode();
                    // The leaf key includes the value, so two comparisons with different values
                    // are distinct keys.
                    objNode.Name = objNode.Text = 
                        "'" + dataRow["AttributeName"].ToString() + "' " + 
						dataRow["AttributeValue"].ToString();
                    objNode.ImageIndex = Convert.ToInt32(dataRow["AttributeId"].ToString());
                    rootNode.Nodes.Add(objNode);

                    if (!dataRow.IsNull("ParentObjectId"))
                        rootNode = AddParent(rootNode, dataRow["ParentObjectId"].ToString());
                    TreeNodeCollection collection = this.treeViewAttributeComparisons.Nodes;

					// Descends through existing nodes that match the chain, then adds the rest
					// below the last match.
					int nodeIndex = collection.IndexOfKey(rootNode.Name);
					while( nodeIndex >= 0 )
					{
						collection = collection[nodeIndex].Nodes;						
						rootNode = rootNode.Nodes[0];						
						nodeIndex = collection.IndexOfKey(rootNode.Name);
					}               

					collection.Add(rootNode);
                    
                }
                this.treeViewAttributeComparisons.ExpandAll();
                this.treeViewAttributeComparisons.EndUpdate();
            }


        }

        /// <summary>
        /// Rebuilds the summary sentence from every leaf of the comparisons tree, depth first per
        /// top-level node. Each leaf's FullPath has '\' replaced by '|'. For example, Device &gt;
        /// Battery &gt; "'Level' &gt; 50" gives "Device|Battery|'Level' &gt; 50". The second and
        /// later entries are each preceded by andText.
        /// </summary>
        private void RecreateAttributesLabel()
        {
            this.textBoxReportText.Text = runReport;
			bool firstElement = true;
			string lastNodeString = string.Empty;

            
            foreach (TreeNode tn in this.treeViewAttributeComparisons.Nodes)
            {
                TreeNode fn = tn;

                while (fn != null)
                {
                    // A node with no children is a comparison leaf; any other node is a group to
                    // descend into.
                    if (fn.LastNode == null)  //its a end node
                    {
                        if (!firstElement)
                        {
                            this.textBoxReportText.Text += andText;
                        }
                        lastNodeString = fn.FullPath.Replace('\\', '|');
                        this.textBoxReportText.Text += lastNodeString;
                        firstElement = false;

                        // Siblings come first. After the last sibling, NextVisibleNode moves on in
                        // display order, which relies on the tree being fully expanded as every
                        // edit leaves it.
                        if (fn.NextNode != null)
                        {
                            //Go To next attribute in first group
                            fn = fn.NextNode;
                        }
                        else
                        {
                            //Go to next attribute in next group
                            fn = fn.NextVisibleNode;
                            // A null fn ends the while loop, so the outer foreach moves to the
                            // next top-level node.
                            if (fn == null)
                                continue;
                            string fnString = string.Empty;
                            if(fn.FullPath.IndexOf('\\') > 0)
                            {
                                fnString = fn.FullPath.Substring(0, fn.FullPath.IndexOf('\\'));
                            } else {
                                fnString = fn.FullPath;
                            }
                            
                            // Compares top-level names. Once the walk reaches a node under a
                            // different top-level group, it breaks so the outer foreach visits
                            // that group itself rather than twice. The last leaf is nested, so its
                            // path contains '|'.
                            if(fnString != lastNodeString.Substring(0,lastNodeString.IndexOf('|')))
                            {
                                break;
                            }
                        }
                    }
                    else  //its a group node
                    {
                        // Group node: continue with its first child.
                        fn = fn.FirstNode;
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the AttributeValues row for this device and attribute. On a hit, the first
        /// row's id goes into attributeValueId and the method returns true. With no row it returns
        /// false and leaves attributeValueId unchanged.
        /// </summary>
        private bool GetAttributeValueId(int deviceId, string attributeId, ref string attributeValueId)
        {
            bool result = false;
            
            Global.DBReader.Query("Select AttributeValueId from AttributeValues where DeviceId = "
                + deviceId.ToString() + " and AttributeId = " + attributeId);

            DataTable dt = new DataTable();
            if (Global.DBReader.ReadTable(dt) && dt.Rows.Count > 0)
            {
                attributeValueId= dt.Rows[0]["AttributeValueId"].ToString();
                result = true;
            }
            return result;
        }


       

        /// <summary>
        /// Returns the comparison text of a leaf such as "'Level' &gt;= 50". The name, its quotes
        /// and the following space are cut off, leaving "&gt;= 50". That remainder is returned only
        /// if it starts with one of the known operators, and otherwise the result is empty. Longer
        /// operators are tested before their prefixes: "&lt;&gt;" and "&lt;=" before "&lt;",
        /// "&gt;=" before "&gt;", and each "not ..." before its plain form. The chain stops at the
        /// first one found at position 0.
        /// </summary>
        private string GetComparison(string attributeComparison)
        {
            // The comparison follows the quoted attribute name and a space; only a match at its
            // start counts, so a symbol or word inside the value is passed over.
            attributeComparison = attributeComparison.Substring(attributeComparison.IndexOf('\'', 1) + 2);
            // Starts at -1 so the first test always runs.
            int pos = -1;
            if (pos != 0)
                pos = attributeComparison.IndexOf("<>");
            if (pos != 0)
                pos = attributeComparison.IndexOf("!=");
            if (pos != 0)
                pos = attributeComparison.IndexOf("<=");
            if (pos != 0)
                pos = attributeComparison.IndexOf('<');
            if (pos != 0)
                pos = attributeComparison.IndexOf(">=");
            if (pos != 0)
                pos = attributeComparison.IndexOf('>');
            if (pos != 0)
                pos = attributeComparison.IndexOf('=');
            if (pos != 0)
                pos = attributeComparison.IndexOf("not begins");
            if (pos != 0)
                pos = attributeComparison.IndexOf("begins");
            if (pos != 0)
                pos = attributeComparison.IndexOf("not contains");
            if (pos != 0)
                pos = attributeComparison.IndexOf("contains");
            if (pos != 0)
                pos = attributeComparison.IndexOf("not ends");
            if (pos != 0)
                pos = attributeComparison.IndexOf("ends");
            // pos is 0 here, so the whole remainder, operator and value, is returned.
            if (pos == 0)
                return attributeComparison.Substring(pos);
            return string.Empty;
        }

        

        /// <summary>
        /// A name must start with a letter and must contain none of ' &amp; , * $ # @ \ | { [ } ]
        /// or a period. For example, "1Batt" and "Batt.low" fail while "BattLow" passes. The caller
        /// checks for an empty name first, because templateName[0] needs at least one character.
        /// </summary>
        private bool ValidTemplateName(string templateName)
        {
            if (char.IsLetter(templateName[0]) == false)
                return false;
            if (templateName.IndexOf("'") >= 0)
                return false;
            if (templateName.IndexOf('&') >= 0)
                return false;
            if (templateName.IndexOf(',') >= 0)
                return false;
            if (templateName.IndexOf('*') >= 0)
                return false;
            if (templateName.IndexOf('$') >= 0)
                return false;
            if (templateName.IndexOf('#') >= 0)
                return false;
            if (templateName.IndexOf('@') >= 0)
                return false;
            if (templateName.IndexOf('\\') >= 0)
                return false;
            if (templateName.IndexOf('|') >= 0)
                return false;
            if (templateName.IndexOf('{') >= 0)
                return false;
            if (templateName.IndexOf('[') >= 0)
                return false;
            if (templateName.IndexOf('}') >= 0)
                return false;
            if (templateName.IndexOf(']') >= 0)
                return false;
            if (templateName.IndexOf('.') >= 0)
                return false;
            return true;
        }

        /// <summary>
        /// True if the left-tree attribute already has a comparison on the right. Each right leaf's
        /// FullPath is rebuilt with the leaf text cut down to the unquoted name. For example,
        /// "Device\Battery\'Level' &gt; 50" with pos 6 gives "Device\Battery\" + "Level", which is
        /// then compared with the left node's FullPath.
        /// </summary>
        private bool AttributeComparisonExists(TreeNode attributeNode)
        {
            foreach (TreeNode tn in this.treeViewAttributeComparisons.Nodes)
            {
                TreeNode fn = tn;

                while (fn != null)
                {
                    if (fn.LastNode == null)  //its a end node
                    {
                        //Strip the end node here to check if its an attribute node we need
                        int pos = fn.Text.IndexOf('\'',1);
                        // pos is the index of the closing quote, so Substring(1, pos - 1) is the
                        // name without either quote.
                        string testString = fn.FullPath.Substring(0, fn.FullPath.LastIndexOf('\\') + 1) + fn.Text.Substring(1, pos - 1);
                        if (attributeNode.FullPath == testString)
                            return true;

                        if (fn.NextNode != null)
                        {
                            //Go To next attribute in first group
                            fn = fn.NextNode;
                        }
                        else
                        {
                            //Go to next attribute in next group
                            fn = fn.NextVisibleNode;
                        }
                    }
                    else  //its a group node
                    {
                        fn = fn.FirstNode;
                    }
                }                
            }
            return false;
        }


        #endregion
        #region Events

        /// <summary>
        /// Fills the object combo with "All" plus each object that has at least one attribute,
        /// using one count query per object. Then, when editing, it loads the saved search's name
        /// and comparisons.
        /// </summary>
        private void frmTemplateEntry_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            Global.DBReader.Query("select DISTINCT ObjectName from Objects order by ObjectName");

            DataTable dt = new DataTable();
            if (Global.DBReader.ReadTable(dt))
            {
                // Added before the objects so that index 0, selected below, shows every attribute.
                this.comboBoxAttributeType.Items.Add(allText);
                foreach (DataRow dataRow in dt.Rows)
                {
                    int objCount = 0;
                    Global.DBReader.Query(string.Format("select COUNT(a.AttributeName) from Attributes a " +
						"\tjoin Objects o on a.ObjectID = o.ObjectID where o.ObjectName = '{0}' ", dataRow["ObjectName"].ToString().Replace("'", "''")));
                    // ReadCount fills objCount from the count query just issued; objects with no
                    // attributes are left out of the combo.
                    Global.DBReader.ReadCount(ref objCount);
                    if (objCount > 0)
                    {
                        this.comboBoxAttributeType.Items.Add(dataRow["ObjectName"].ToString());
                    }
                }
                // Setting the index raises SelectedIndexChanged, which builds the left tree.
                this.comboBoxAttributeType.SelectedIndex = 0;
            }
          
            //if editing an existing device then the deviceId will be > 0 
            if (DeviceId >= 0)
            {
                //Load the attributes associated with the template/device
                Global.DBReader.Query(string.Format("select DeviceID, DeviceName, UniqueIdentifier from devices where DeviceId = {0}", DeviceId));

                // UniqueIdentifier of the Devices row is the search name shown in the name box.
                DataTable dt2 = new DataTable();
                if (Global.DBReader.ReadTable(dt2))
                {
                    this.textBoxTemplateName.Text = dt2.Rows[0]["UniqueIdentifier"].ToString();
                    this.SearchName = this.textBoxTemplateName.Text;
                    // The name box is disabled so a plain Save keeps the loaded name; Save As
                    // still replaces its text.
                    this.textBoxTemplateName.Enabled = false;

                    // The comparisons must exist before the summary is rebuilt from them.
                    LoadAttributesSelectionList();

                    RecreateAttributesLabel();
                }
            }
        }

        /// <summary>
        /// Adds a comparison for the selected left leaf. It rejects no selection, a group node, and
        /// an attribute that already has one. It asks frmTemplateAttributeEntry for the operator
        /// and value, copies the attribute's parent chain, merges it into the right tree by key,
        /// and rebuilds the summary.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            if (this.treeViewAttributes.SelectedNode == null)
            {
                MessageBox.Show(attributeSelectionError, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // LastNode is non-null only for nodes with children, that is, object groups.
            if (this.treeViewAttributes.SelectedNode.LastNode != null)
            {
                MessageBox.Show(attributeSelectionError1, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (AttributeComparisonExists(this.treeViewAttributes.SelectedNode))
            {
                MessageBox.Show(attributeSelectionError2, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            frmTemplateAttributeEntry frmTemplateAttribute = new frmTemplateAttributeEntry(literals);
            // The left leaf text is the bare attribute name.
            frmTemplateAttribute.AttributeName = this.treeViewAttributes.SelectedNode.Text;
            if (frmTemplateAttribute.ShowDialog() == DialogResult.OK)
            {
                this.treeViewAttributeComparisons.BeginUpdate();

                TreeNode tn = new TreeNode(); 
               
                // Attribute leaves in the left tree always sit under their object node, so Parent
                // is set.
                tn.Text = this.treeViewAttributes.SelectedNode.Parent.Text;
                tn.Name = this.treeViewAttributes.SelectedNode.Parent.Name;
                tn.ImageIndex = this.treeViewAttributes.SelectedNode.Parent.ImageIndex;

                TreeNode an = new TreeNode();
                an.Name = an.Text = 
                    "'" + frmTemplateAttribute.AttributeName + "' " + 
					frmTemplateAttribute.Comparison.comparisonString + " " + frmTemplateAttribute.AttributeValue;
                // Carries the AttributeId from the left leaf; Save later uses it to find or add
                // the value row.
                an.ImageIndex = this.treeViewAttributes.SelectedNode.ImageIndex;

                tn.Nodes.Add(an);
                
                //Get parents
                TreeNode pn = this.treeViewAttributes.SelectedNode.Parent.Parent;
                // Copies each ancestor bottom-up, wrapping the chain so tn ends as the topmost
                // copy.
                TreeNode lastNode = null;
                while (pn != null)
                {
                    lastNode = new TreeNode();
                    lastNode.Text = pn.Text;
                    lastNode.Name = pn.Name;
                    lastNode.ImageIndex = pn.ImageIndex;
                    lastNode.Nodes.Add(tn);
                    tn = lastNode;

                    pn = pn.Parent;
                }

                TreeNodeCollection objNode = this.treeViewAttributeComparisons.Nodes;
                // Descends through existing groups that match the chain's keys, then adds the
                // unmatched part. For example, with Device > Battery present, a new Battery
                // comparison lands under the existing Battery node.
                int nodeIndex = objNode.IndexOfKey(tn.Name);
                while (nodeIndex >= 0)
                {
                    objNode = objNode[nodeIndex].Nodes;
                    tn = tn.Nodes[0];
                    nodeIndex = objNode.IndexOfKey(tn.Name);
                }

                objNode.Add(tn);
                  
                
                this.treeViewAttributeComparisons.ExpandAll();
                this.treeViewAttributeComparisons.EndUpdate();

                RecreateAttributesLabel();
            }
        }

        /// <summary>
        /// Removes the selected comparison leaf and then every ancestor left empty, stopping at the
        /// first one that still has children. For example, removing the only leaf under Battery
        /// also removes Battery, and removes Device if nothing else is under it.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            if (this.treeViewAttributeComparisons.SelectedNode == null)
            {
                MessageBox.Show(attributeSelectionError, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (this.treeViewAttributeComparisons.SelectedNode.LastNode != null)
            {
                MessageBox.Show(attributeSelectionError1, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (this.treeViewAttributeComparisons.SelectedNode != null)
            {
                TreeNode parent = this.treeViewAttributeComparisons.SelectedNode.Parent;
                this.treeViewAttributeComparisons.SelectedNode.Remove();

                // Each pass removes one empty node and moves up to its parent.
                while (parent != null)
                {
                    if (parent.Nodes.Count == 0)
                    {
                        TreeNode tn = parent;
                        parent = tn.Parent;
                        tn.Remove();
                    }
                    else
                    {
                        parent = null;
                    }
                }

                RecreateAttributesLabel();
            }
        }

        /// <summary>
        /// Validates the name, then checks how many Devices rows use it. An existing name is
        /// refused when this is a new search or the name differs from SearchName. An unused name
        /// creates a new row and takes its id. All of DeviceId's attribute values are then deleted
        /// and one is written per leaf.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            string templateName = textBoxTemplateName.Text;

            //Validate name

            if (templateName.Length <= 0)
            {
                MessageBox.Show(templateNameError, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                textBoxTemplateName.Focus();
                return;
            }

            // invalid characters
            if (ValidTemplateName(templateName) == false)
            {
                MessageBox.Show(templateNameFormatError,
                    this.errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.textBoxTemplateName.Focus();
                return;
            }

            try
            {
                //If saving new template, or saving as another name, check for duplicate names
                int deviceCount = 0;
                // ValidTemplateName has already rejected apostrophes, so the name is placed inside
                // quotes as it is.
                Global.DBReader.Query("SELECT COUNT (DeviceID) FROM Devices WHERE UniqueIdentifier = '" + templateName + "'");
                bool result = Global.DBReader.ReadCount(ref deviceCount);
                // A count above 0 with the same name while editing falls through and overwrites
                // that search.
                if (deviceCount > 0 && (DeviceId < 0 || templateName != SearchName))
                {
                    MessageBox.Show(templateNameDuplicateError, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    this.textBoxTemplateName.Focus();
                    return;
                }
                else if (deviceCount == 0)
                {
                    //add device
                    Global.DBReader.Query("exec AddDevice '" + templateName + "', 'Unknown', 'Unknown', 'Computer', NULL, 'Template'");
                    // If AddDevice fails, DeviceId stays as it was; for a new search it stays -1,
                    // and nothing below is written.
                    result = Global.DBReader.Execute();
                    if (result)
                    {
                        DataTable dt = new DataTable();
                        // After Save As from an edited search, this switches DeviceId to the new
                        // row, so the original search is left unchanged.
                        Global.DBReader.Query("Select DeviceId from Devices where UniqueIdentifier = '" + templateName + "'");
                        if (Global.DBReader.ReadTable(dt))
                        {
                            DeviceId = Convert.ToInt32(dt.Rows[0]["DeviceId"].ToString());
                        }
                    }
                }
                if (DeviceId >= 0)  //if set to -1 then the device was not created
                {

                    //clear attribute values for template
                    Global.DBReader.Query("DELETE from AttributeValues where DeviceId = " + DeviceId.ToString());
                    // Every value for the search is removed first, so leaves no longer in the tree
                    // do not survive.
                    result = Global.DBReader.Execute();

                    // Walks the leaves the same way as AttributeComparisonExists.
                    foreach (TreeNode tn in this.treeViewAttributeComparisons.Nodes)
                    { 
                        TreeNode fn = tn;

                        while (fn != null)
                        {
                            if (fn.LastNode == null)  //its a end node
                            {
                                string attributeValueId = string.Empty;

                                //Strip the end node here to check if its an attribute node we need
                                string objectName = fn.Text.Substring(1, fn.Text.IndexOf('\'', 1) - 1);

                                // Check if template attribute value exists

                                if (GetAttributeValueId(this.DeviceId, fn.ImageIndex.ToString(), ref attributeValueId) == false)
                                {
                                    //now check if device has a object. This can occur when adding an attribute from dependent attribute groups
                                    Global.DBReader.Query("SELECT COUNT (ObjectID) FROM Objects WHERE ObjectName = '"
                                        + fn.Parent.Text.Replace("'", "''") + "' and ModelID is NULL and FamilyID is NULL and DeviceTypeID is NULL");
                                    result = Global.DBReader.ReadCount(ref deviceCount);
                                    // deviceCount is reused as the object count. The object is
                                    // added only if no generic object of that name exists.
                                    if (deviceCount == 0)
                                    {
                                        //add object
                                        Global.DBReader.Query("exec AddObject '" + fn.Parent.Text.Replace("'", "''") + "', " + fn.ImageIndex.ToString() + ", 0, NULL, NULL, NULL");
                                        result = Global.DBReader.Execute();
                                    }

                                    // Links the leaf's object, its immediate group in the tree, to
                                    // the search device.
                                    Global.DBReader.Query("exec AddObjectToDevice " + DeviceId + ", '" + fn.Parent.Text.Replace("'", "''") + "'");
                                    result = Global.DBReader.Execute();

                                    // This second lookup after linking decides whether the value
                                    // row is updated or added below.
                                    GetAttributeValueId(this.DeviceId, fn.ImageIndex.ToString(), ref attributeValueId);
                                }

                                // Update attribute Value if it already exists

                                if (attributeValueId.Length > 0)
                                {
                                    // Stores only the comparison part of the leaf, for example ">=
                                    // 50"; LoadAttributesSelectionList adds the quoted name back
                                    // when reading.
                                    Global.DBReader.Query("exec UpdateAttributeValue " + attributeValueId + ", '" + GetComparison(fn.Text).Replace("'", "''") + "'");
                                    result = Global.DBReader.Execute();
                                }
                                else
                                {
                                    // Template attribute value does not exists
                                    Global.DBReader.Query("exec AddAttributeValueOld " + DeviceId + ", " + fn.ImageIndex.ToString()
                                        + ", '" + GetComparison(fn.Text).Replace("'", "''") + "'");
                                    // Adds the value using the device id and the AttributeId
                                    // carried in ImageIndex.
                                    result = Global.DBReader.Execute();
                                }

                                // Success of the last write for any leaf marks the save done.
                                if (result)
                                {
                                    this.SearchName = templateName;
                                   
                                    // Setting DialogResult closes the modal form once this handler
                                    // returns. With no leaves it is never set, and the form stays
                                    // open.
                                    DialogResult = DialogResult.OK;
                                }

                                if (fn.NextNode != null)
                                {
                                    //Go To next attribute in first group
                                    fn = fn.NextNode;
                                }
                                else
                                {
                                    //Go to next attribute in next group
                                    fn = fn.NextVisibleNode;
                                }

                            }
                            else  //its a group node
                            {
                                fn = fn.FirstNode;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception during the database steps ends the save with this message; writes
                // already executed remain.
                MessageBox.Show(string.Format(saveTemplateError, templateName, ex.Message), errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Closes the dialog without saving.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
  
        /// <summary>
        /// Asks for a new name, puts it in the name box and runs the normal Save. Because the name
        /// differs from SearchName, an existing name is refused.
        /// </summary>
        private void buttonSaveAs_Click(object sender, EventArgs e)
        {
            frmTemplateSaveAs frm = new frmTemplateSaveAs(literals);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                this.textBoxTemplateName.Text = frm.SearchName;
                this.buttonSave_Click(sender, e);
            }
        }

        /// <summary>
        /// Each object selection rebuilds the left tree from scratch.
        /// </summary>
        private void comboBoxAttributeType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetAttributesList();
        }

        /// <summary>
        /// Edits the selected comparison leaf. The leaf text is split into name, operator and value
        /// for frmTemplateAttributeEntry. On OK, the leaf is replaced by a new one under the same
        /// parent chain, and the summary is rebuilt.
        /// </summary>
        private void editToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.treeViewAttributeComparisons.SelectedNode == null)
            {
                MessageBox.Show(attributeSelectionError3, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            if (this.treeViewAttributeComparisons.SelectedNode.LastNode != null)
            {
                MessageBox.Show(attributeSelectionError1, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Text between the opening quote and the closing quote found from index 1.
            string attributeName = this.treeViewAttributeComparisons.SelectedNode.Text.Substring(
                1, this.treeViewAttributeComparisons.SelectedNode.Text.IndexOf('\'', 1) - 1);

            frmTemplateAttributeEntry frmTemplateAttribute = new frmTemplateAttributeEntry(literals);
            frmTemplateAttribute.AttributeName = attributeName;

            string comparison = GetComparison(this.treeViewAttributeComparisons.SelectedNode.Text);
            int comparisonBeginPos = 0;
            // Two-word operators such as "not contains" have a space inside. Starting the search
            // at 4 skips it.
            if (comparison.StartsWith("not"))
                comparisonBeginPos = 4;

            // For "not contains abc", the space after "contains" is at 12, giving "not contains".
            // For ">= 50", the first space at 2 gives ">=".
            string comp = comparison.Substring(0, comparison.IndexOf(' ',comparisonBeginPos));
            // Value is everything after that space: "abc" in the first example, "50" in the
            // second.
            string attributeValue = comparison.Substring(comparison.IndexOf(' ', comparisonBeginPos + 1) + 1);

            frmTemplateAttribute.ComparisonStr = comp;
            frmTemplateAttribute.AttributeValue = attributeValue;

            if (frmTemplateAttribute.ShowDialog() == DialogResult.OK)
            {
                this.treeViewAttributeComparisons.BeginUpdate();

                // Saved before Remove; the old parent stays in the tree even if it is now empty,
                // so the merge below finds it again.
                TreeNode parent = this.treeViewAttributeComparisons.SelectedNode.Parent;
                int imgId = this.treeViewAttributeComparisons.SelectedNode.ImageIndex;
                this.treeViewAttributeComparisons.SelectedNode.Remove();

                TreeNode an = new TreeNode();
                an.Text = 
                    "'" + frmTemplateAttribute.AttributeName + "' " + 
					frmTemplateAttribute.Comparison.comparisonString + " " + frmTemplateAttribute.AttributeValue;
                an.ImageIndex = imgId;

                //Get parents
                TreeNode pn = parent;
                // Rebuilds copies of the ancestors around the new leaf, as in buttonAdd_Click.
                TreeNode lastNode = null;
                while (pn != null)
                {
                    lastNode = new TreeNode();
                    lastNode.Text = pn.Text;
                    lastNode.Name = pn.Name;
                    lastNode.ImageIndex = pn.ImageIndex;
                    lastNode.Nodes.Add(an);
                    an = lastNode;

                    pn = pn.Parent;
                }

                TreeNodeCollection objNode = this.treeViewAttributeComparisons.Nodes;
                int nodeIndex = objNode.IndexOfKey(an.Name);
                // The Nodes.Count test stops the descent at the leaf itself, whose key is never
                // followed further.
                while (nodeIndex >= 0 && an.Nodes.Count > 0)
                {
                    objNode = objNode[nodeIndex].Nodes;
                    an = an.Nodes[0];
                    nodeIndex = objNode.IndexOfKey(an.Name);
                }

                objNode.Add(an);
                
  
                this.treeViewAttributeComparisons.ExpandAll();
                this.treeViewAttributeComparisons.EndUpdate();

                RecreateAttributesLabel();
            }
        }

        /// <summary>
        /// Double-clicking an available attribute behaves like the "&gt;" button.
        /// </summary>
        private void treeViewAttributes_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.buttonAdd_Click(sender, e);
        }

        /// <summary>
        /// Double-clicking a comparison behaves like the "&lt;" button and removes it.
        /// </summary>
        private void treeViewAttributeComparisons_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.buttonRemove_Click(sender, e);
        }

        /// <summary>
        /// On a right click, selects the node under the pointer so the context menu's Edit and
        /// Delete act on it.
        /// </summary>
        private void treeViewAttributeComparisons_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // Select the node under the mouse pointer
                    Point newPoint = new Point(e.X, e.Y);
                    // GetNodeAt returns null over empty space, which clears the selection, so the
                    // menu actions then show their selection message.
                    TreeNode nodeAt = this.treeViewAttributeComparisons.GetNodeAt(newPoint);

                    if (this.treeViewAttributeComparisons.SelectedNode != nodeAt)
                    {
                        this.treeViewAttributeComparisons.SelectedNode = nodeAt;
                    }
                    this.Refresh();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        #endregion
   }

}
