/*
 * Shows devices from a SQL Server database in a left tree, grouped by a display category.
 * Selecting a device shows its attribute values on the right as a nested object tree. The
 * constructor reads an install path and SQL instance from the registry and connects the reader
 * kept in Global. It also reads an optional literals.xml, whose frmMain section replaces menu and
 * message texts on Load. LoadGrid tags each device row with a category and icon position from
 * ss_info.xml, whose component order also fills the image list in LoadImageList. Each device
 * node's Name is its position in a view of Global.DbDeviceTable sorted by category, and the
 * selection, export and report handlers rebuild that view to find the row again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace Intermec.Application.SmartSystems.AssetViewer
{
	public class frmMain : System.Windows.Forms.Form
	{
        /// <summary>
        /// Filter text from the constructor; it is only passed on to the delete dialog.
        /// </summary>
        private string afilter;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.TreeView treeViewDevices;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exportInformationToXMLFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem assetHistoryToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem contentsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.TreeView treeViewAttributes;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelRecords;
        private System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem attachedDevicesToolStripMenuItem;
        private ToolStripMenuItem deviceAttachedToToolStripMenuItem;
		/// <summary>
		/// The GuiDisplay and ImageIndex columns are added on the first successful load only.
		/// DataTable.Clear removes rows but keeps columns, so later refreshes reuse them.
		/// </summary>
		bool createColumns = true;
		
		/// <summary>
		/// Default texts used in the status bar and message boxes; matching elements in
		/// literals.xml replace them in processNode.
		/// </summary>
		private string labelOf = " of ";
		private string labelDevices = " Devices.";
		private string prefError = "ERROR: unable to connect to message service";
		private string errorTitle = "Error";
		private string ssInfoError = "Unable to open ss_info.xml file. Check your SmartSystems installation. ";
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem toolStripMenuItemAssetHistory;
		private ToolStripMenuItem toolStripMenuItemAttachedDevices;
		private ToolStripMenuItem devicesAttachedToToolStripMenuItem;
        /// <summary>
        /// Whole text of literals.xml, or null when the file is absent or not well-formed. A
        /// non-null value makes Load apply it and is handed to every dialog this form opens.
        /// </summary>
        private string literals = null;
		public frmMain(string filter)
		{
			String pathstr = String.Empty;
			const String subkey = @"SOFTWARE\Intermec\SmartSystem";
			RegistryKey tempKey = Registry.LocalMachine;
			// Registry errors are swallowed, leaving the working directory unchanged. The relative
			// paths literals.xml and ..\..\Icons resolve against whatever directory is current.
			try
			{
				RegistryKey sskey = tempKey.OpenSubKey(subkey);
				pathstr = (String)sskey.GetValue("SmartSystemPath");
				// The stored path is joined without a separator, so it must end with a backslash
				// for this folder to be found.
				Environment.CurrentDirectory = pathstr + @"Ss_Lib\Tools\Asset Viewer";
			}
			catch
			{
			}

            afilter = filter;
			Global.DBReader = new AssetReader();
			Global.DbDeviceTable = new System.Data.DataTable();
			
			if(Global.DBReader != null)
			{
				// This second registry read is outside any try block, so an exception here
				// propagates out of the constructor. The connection uses the SQLInstance value
				// with Windows integrated authentication.
				RegistryKey sskey = tempKey.OpenSubKey(subkey);
				String sqlInstance = (String)sskey.GetValue("SQLInstance");
				Global.DBReader.Connect("Server=" + sqlInstance + ";Database=IDRS;Integrated Security=SSPI;");
			}
			// Controls must exist before any literal is applied, so here literals.xml is only read
			// and checked. The texts are applied later in frmMain_Load.
			InitializeComponent();
            if (File.Exists("literals.xml"))
            {
                try
                {
                    // loadString throws on malformed XML. The message is shown and literals is
                    // reset to null, so the form keeps its built-in texts and dialogs receive
                    // null.
                    loadString();
                }
                catch (Exception)
                {
                    System.Windows.Forms.MessageBox.Show("XML LITERAL ERROR");
                    literals = null;
                }
            }  
		}

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			// The image list must be built before LoadGrid, which attaches it to the device tree
			// and sets node image indices into it. LoadGrid selects the first node, which runs
			// SetupTreeStructure. So the first status text uses the default labels, because the
			// literals are applied after it.
			LoadImageList();
			LoadGrid();
            if (literals != null)
            {
                loadLiterals();
            }   
		}

        private void loadString()
        {
            // The file is read into memory once so the same text can be parsed again in
            // loadLiterals and passed to dialogs.
            StreamReader read = new StreamReader("literals.xml");
            literals = read.ReadToEnd();
            read.Close();
            StringReader sreader = new StringReader(literals);
            XmlTextReader xmlReader = new XmlTextReader(sreader);
            // With no resolver, no external entities or DTDs are fetched. The empty Read loop
            // below only walks the document so that malformed XML raises an XmlException.
            xmlReader.XmlResolver = null;
            while (xmlReader.Read()) ;
        }

        /// <summary>
        /// Finds the first frmMain element and passes each element inside it to processNode until
        /// the matching end tag. If there is no frmMain element, the reader runs to the end and
        /// nothing changes.
        /// </summary>
        private void loadLiterals()
        {

            StringReader sreader = new StringReader(literals);
            XmlTextReader xmlReader = new XmlTextReader(sreader);
            xmlReader.XmlResolver = null;

            while (xmlReader.Read())
            {
                if ((xmlReader.NodeType == XmlNodeType.Element) && (xmlReader.Name == "frmMain"))
                {
                    while (xmlReader.Read())
                    {
                        switch (xmlReader.NodeType)
                        {
                            case XmlNodeType.Element:
                                processNode(xmlReader);
                                break;

                            //There should be an EndElement for each ELement as we are not doing a deeper recursion
                            case XmlNodeType.EndElement:
                                if (xmlReader.Name == "frmMain")
                                {
                                    return;  //Found the whole section so return
                                }

                                break;
                        }
                    }

                }


            }




        }

        private void processNode(XmlTextReader xmlReader)
        {
            // Matching is by exact, case-sensitive element name. For an unknown name the reader is
            // not advanced, so its text and end tag pass through the caller's loop, which ignores
            // them.
            switch (xmlReader.Name.ToString())
            {
                case "Menu_File":         
                    // ReadString stops on the element's end tag, so the outer loop's Read moves on
                    // to the next sibling or to the frmMain end tag.
                    this.fileToolStripMenuItem.Text = xmlReader.ReadString();
                    break;
                case "Menu_Edit":
                    this.editToolStripMenuItem.Text = xmlReader.ReadString();
                    break;
                case "Menu_View":
                    this.viewToolStripMenuItem.Text = xmlReader.ReadString();
                    break;
                case "Menu_Help":
                    this.helpToolStripMenuItem.Text = xmlReader.ReadString();
                    break;
                case "MenuItem_Exit":
                    this.exitToolStripMenuItem.Text = xmlReader.ReadString();
                    break;
                case "MenuItem_DeleteAssetHistory":
                    this.deleteToolStripMenuItem.Text = xmlReader.ReadString();
                    break;
                case "MenuItem_Preferences":
                    this.preferencesToolStripMenuItem.Text = xmlReader.ReadString();
                    break;
                case "MenuItem_Refresh":
                    this.refreshToolStripMenuItem.Text = xmlReader.ReadString();
                    break;
                case "MenuItem_AssetHistory":
                    this.assetHistoryToolStripMenuItem.Text = xmlReader.ReadString();
                    break;
                case "MenuItem_Search":
                    searchToolStripMenuItem.Text = xmlReader.ReadString();
                    break;
                 case "MenuItem_Contents":
                    contentsToolStripMenuItem.Text = xmlReader.ReadString();
                    break;
                case "MenuItem_About":
                    aboutToolStripMenuItem.Text = xmlReader.ReadString();
                    break;
                case "Label_Of":
					// Stored rather than applied directly; these strings are read when the status
					// bar or a message box is built.
					labelOf = xmlReader.ReadString();
                    break;
                case "Label_Devices":
					labelDevices = xmlReader.ReadString();
                    break;
                case "Title":
                    this.Text = xmlReader.ReadString();
                    break;
                case "PrefError":
					prefError = xmlReader.ReadString();
                    break;
                case "ErrorTitle":
					errorTitle = xmlReader.ReadString();
                    break;
				case "SSInfoError":
					ssInfoError = xmlReader.ReadString();
                    break;
                default:
					break;
            }
        }
		#region Private Methods
		
		/// <summary>
		/// Image 0 is the embedded empty icon. After it comes one image per component element of
		/// ss_info.xml, in file order, so the component at position n gets image n + 1. That
		/// matches the imageIdx returned by GetXMLInfo.
		/// </summary>
		void LoadImageList()
		{
			Assembly assembly;
			assembly = Assembly.GetExecutingAssembly();

			Global.DisplayImageList = new ImageList();
			Global.DisplayImageList.ImageSize = new Size(16, 16);
			
			Stream file = assembly.GetManifestResourceStream("Intermec.Application.SmartSystems.AssetViewer.Empty.ico");
			Global.DisplayImageList.Images.Add(new Icon(file));
			
			XmlTextReader xmlReader = null;
			try
			{
				// If the file cannot be opened, the list keeps only the empty icon and no message
				// is shown here. GetXMLInfo reports the failure when it tries the same file.
				FileStream fs = new FileStream(@"..\\..\\Icons\\ss_info.xml",FileMode.Open, FileAccess.Read, FileShare.Read );
				xmlReader = new XmlTextReader(fs);
				xmlReader.XmlResolver = null;
			}
			catch
			{
				return;
			}
			
			while (xmlReader.Read())
			{
				if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "component")
				{
					String icon = xmlReader.GetAttribute("iconoff");
					// A missing icon file takes the empty icon, so each component keeps the position
					// counted in GetXMLInfo.
					if (File.Exists(@"..\..\Icons\" + icon))
					{
						// Loads the icon named by the component's iconoff attribute from the Icons
						// folder.
						Global.DisplayImageList.Images.Add(new Icon(@"..\..\Icons\" + icon));
					}
					else
					{
						Global.DisplayImageList.Images.Add(Global.DisplayImageList.Images[0]);
					}
				}
			}
			xmlReader.Close();
		}

		/// <summary>
		/// Scans every component element, counting positions the same way LoadImageList does, and
		/// returns the best match's category and image index through the ref parameters. On an open
		/// failure it shows a message and returns false, leaving the refs unchanged. LoadGrid
		/// ignores the result, so such a row keeps the previous row's values.
		/// </summary>
		private bool GetXMLInfo(String type, String family, String model, ref String guiDisplay, ref int imageIdx)
		{
			XmlTextReader xmlReader = null;
			FileStream fs;
			try
			{
				fs = new FileStream(@"..\\..\\Icons\\ss_info.xml", FileMode.Open, FileAccess.Read, FileShare.Read );
				xmlReader = new XmlTextReader(fs);
				xmlReader.XmlResolver = null;
			}
			catch(System.Exception ex)
			{
				MessageBox.Show(ssInfoError + ex.Message, errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			
			String compType;
			String compFamily;
			String compModel;
			String compGuiDisplay;

			int imageIndex = 0;
			// Each marker stays -1 until its kind of entry matches. An exact match stops the scan
			// at once.
			int index = -1;
			int anyVendorModelFound = -1;
			int defaultFound = -1;
			String defaultguiDisplay = String.Empty;
	
			while (xmlReader.Read())
			{
				if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "component")
				{
					compType = xmlReader.GetAttribute("type");
					compFamily = xmlReader.GetAttribute("family");
					compModel = xmlReader.GetAttribute("model");
					compGuiDisplay = xmlReader.GetAttribute("guicategory");

					// The comparisons are ordinal and case-sensitive. A missing attribute is null
					// and never equals the row's text.
					if (compType == type && compFamily == family && compModel == model)
					{
						index = imageIndex;
						defaultguiDisplay = compGuiDisplay;
						break;
					}		
					// Once a type+family entry has been seen, later type-only and full-wildcard
					// entries are skipped. Because of that, the category text and the image always
					// come from the same entry.
					if (compType == "*" && compFamily == "*" && compModel == "*" && anyVendorModelFound == -1)
					{
						defaultguiDisplay = compGuiDisplay;
						defaultFound = imageIndex;
					}
					if (compType == type && compFamily == "*" && compModel == "*" && anyVendorModelFound == -1)
					{
						defaultFound = imageIndex;
						defaultguiDisplay = compGuiDisplay;
					}
					if (compType == type && compFamily == family && compModel == "*")
					{
						anyVendorModelFound = imageIndex;
						defaultguiDisplay = compGuiDisplay;
					}

					imageIndex++;
				}
			}
			xmlReader.Close();
			
			// Precedence is exact match, then type+family with any model, then type-only or full
			// wildcard. Between the last two, whichever appears later in the file wins, since both
			// write defaultFound; neither is read once a type+family entry has matched.
			if (index == -1)
			{
				if (anyVendorModelFound != -1)
				{
					index = anyVendorModelFound;
				}
				else if (defaultFound != -1)
				{
					index = defaultFound;
				}
			}

			imageIdx = index + 1;
			guiDisplay = defaultguiDisplay;
			return true;
		}
		private void LoadGrid()
		{
			Cursor.Current = Cursors.WaitCursor;
			// Rows whose DeviceName is NULL are kept, because a NULL comparison with 'Template'
			// alone would drop them.
			Global.DBReader.Query("select d.DeviceID, d.DeviceName, d.UniqueIdentifier, dt.DeviceType, f.Family, m.Model, m.ModelName, dt.DeviceTypeID, m.FamilyID, m.ModelID " +
				"from devices d " +
				"join models m on m.modelid = d.modelid " +
				"join family f on f.familyid = m.familyid " +
				"join devicetypes dt on dt.devicetypeid=f.devicetypeid " + 
                "where d.DeviceName <> 'Template' OR d.DeviceName IS NULL " +
				"order by dt.devicetype, m.model");

			Global.DbDeviceTable.Clear();
			// When the read fails, the existing tree is left as it was and only the cursor is
			// reset.
			if(Global.DBReader.ReadTable(Global.DbDeviceTable) == true)
			{
				if(createColumns == true)
				{
					DataColumn myNewColumn;

					myNewColumn = new DataColumn();
					myNewColumn.ColumnName = "GuiDisplay";
					myNewColumn.DataType = System.Type.GetType("System.String");
					myNewColumn.Unique = false;
					
					Global.DbDeviceTable.Columns.Add(myNewColumn);

					myNewColumn = new DataColumn();
					myNewColumn.ColumnName = "ImageIndex";
					myNewColumn.DataType = System.Type.GetType("System.Int16");
					myNewColumn.Unique = false;

					Global.DbDeviceTable.Columns.Add(myNewColumn);

					createColumns = false;
				}

				int imageIdx = -1;
				String guiDisplay = String.Empty;
				foreach(DataRow row in Global.DbDeviceTable.Rows)
				{
					// Each row triggers a full pass over ss_info.xml.
					GetXMLInfo(row["DeviceType"].ToString(), row["Family"].ToString(), row["Model"].ToString(), ref guiDisplay, ref imageIdx);
					
					// The edits are left open; AcceptChanges below ends them and commits every
					// row.
					row.BeginEdit();
					row["GuiDisplay"] = guiDisplay;
					row["ImageIndex"] = imageIdx;
				}
				Global.DbDeviceTable.AcceptChanges();
				
				treeViewDevices.BeginUpdate();
				treeViewDevices.Nodes.Clear();

				//
				// Group the devices by their GuiDisplay category
				//
				guiDisplay = null;
				// guiDisplayIndex is the index of the most recently added group node, which
				// receives the following devices.
				int guiDisplayIndex = -1;
				int deviceCounter = 0;
				TreeNode tn;
				// Device nodes are numbered in this view's order. Every later lookup must build a
				// view of the same table sorted the same way, and the table must not be reloaded
				// in between.
				DataView sortedView = new DataView(Global.DbDeviceTable);
				sortedView.Sort = "GuiDisplay";
				foreach(DataRowView row in sortedView)
				{
					// guiDisplay starts as null, so the first row always opens a group, even when
					// its category is an empty string.
					if(row["GuiDisplay"].ToString() != guiDisplay)
					{
						guiDisplay = row["GuiDisplay"].ToString();

						tn = new TreeNode();
						// A group node gets the index of its first device. SetupTreeStructure uses
						// it only for the status text when the group is selected.
						tn.Name = deviceCounter.ToString();
						tn.Text = guiDisplay;
						tn.ImageIndex = -1;
						treeViewDevices.Nodes.Add(tn);
						guiDisplayIndex++;
					}

					tn = new TreeNode();
					tn.Name = deviceCounter.ToString();
                    // A NULL name turns into an empty string, so the unique identifier is shown
                    // instead.
                    if (row["DeviceName"].ToString().Length == 0)
                    {
                        tn.Text = row["UniqueIdentifier"].ToString();
                    }
                    else
                    {
                        string nodename = row["DeviceName"].ToString();
                        // Text after the first colon is dropped: "HOST01:4000" shows as "HOST01".
                        // A name starting with a colon is shown whole, since IndexOf returns 0
                        // there.
                        if (nodename.IndexOf(':') > 0)
                        {
                            nodename = nodename.Substring(0, nodename.IndexOf(':'));
                           
                        }
                        tn.Text = nodename;
                    }
					tn.ImageIndex = Convert.ToInt16(row["ImageIndex"].ToString());
					tn.SelectedImageIndex = tn.ImageIndex;
					
					treeViewDevices.Nodes[guiDisplayIndex].Nodes.Add(tn);
					deviceCounter++;
				}
				
				treeViewDevices.ImageList = Global.DisplayImageList;
				treeViewDevices.ImageIndex = -1;
				treeViewDevices.ExpandAll();
				treeViewDevices.EndUpdate();

				if(treeViewDevices.Nodes.Count > 0)
				{
					// Selecting a node fires AfterSelect, which fills the attribute tree and
					// status bar for this first group.
					treeViewDevices.SelectedNode = treeViewDevices.Nodes[0];
				}
			}
	    
			Cursor.Current = Cursors.Default;
		}
		
		/// <summary>
		/// Wraps treeNode in a new node for object parentId, then recurses through ParentObjectId
		/// until an object has none, and returns the topmost node. Example: leaf under "Battery",
		/// whose parent is "Power" with no parent, becomes Power, then Battery, then the leaf.
		/// Returns null when the object id is not found.
		/// </summary>
		TreeNode AddParent(TreeNode treeNode, String parentId)
		{
			String query = String.Format("select ObjectName, ObjectId, ParentObjectId from Objects " +
				"where ObjectId = {0}", Convert.ToInt32(parentId));
			
			Global.DBReader.Query(query);
			
			DataTable dataTable = new DataTable();
			dataTable.Clear();

			TreeNode parentTreeNode = null;
			if(Global.DBReader.ReadTable(dataTable) == true)
			{
				foreach(DataRow row in dataTable.Rows)
				{
					parentTreeNode = new TreeNode();
					parentTreeNode.Name = parentTreeNode.Text = row["ObjectName"].ToString().Trim();
					parentTreeNode.ImageIndex = Convert.ToInt32(parentId);
					parentTreeNode.Nodes.Add(treeNode);
					
					if(row.IsNull("ParentObjectId") == false)
					{
						parentTreeNode = AddParent(parentTreeNode, row["ParentObjectId"].ToString());
					}
				}
			}
			
			return parentTreeNode;
		}

		/// <summary>
		/// Rebuilds the attribute tree for the selected node. The status bar reads, for example, "3
		/// of 42 Devices." for a node named "2" among 42 devices. Group nodes only update the
		/// status text.
		/// </summary>
		void SetupTreeStructure(System.Windows.Forms.TreeViewEventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			
			DataView sortedView = new DataView(Global.DbDeviceTable);
			sortedView.Sort = "GuiDisplay";

			treeViewAttributes.BeginUpdate();
			treeViewAttributes.Nodes.Clear();
            toolStripStatusLabelRecords.Text = Convert.ToInt32(e.Node.Name) + 1 + labelOf + sortedView.Count.ToString() + labelDevices;
			// The index is parsed as Int16, so it must stay at or below 32767.
			DataRowView row = sortedView[Convert.ToInt16(e.Node.Name)];
			
			// Only device nodes have a parent; a selected group node leaves the attribute tree
			// empty.
			if(e.Node.Parent != null)
			{
				
				// COALESCE shows the attribute's default value when the device has no stored value
				// for it.
				String query = String.Format("select v.DeviceID, a.AttributeName, a.AttributeID, COALESCE(v.AttributeValue,a.DefaultValue) as AttributeValue, " +
			                                    "v.AttributeValueID, o.ObjectName, o.ObjectID, o.ParentObjectID, v.Instance, a.DataTypeID " + 
			                                    "from AttributeValues v " +
			                                        "join attributes a on v.AttributeID = a.AttributeID " +
			                                        "join Objects o on a.ObjectID = o.ObjectID " +
			                                    "where v.DeviceID = {0} " +
			                                    "order by o.ObjectName, o.ParentObjectID, v.instance", Convert.ToInt32(row["DeviceId"].ToString()));
				
				Global.DBReader.Query(query);
				
				DataTable dataTable = new DataTable();
				if(Global.DBReader.ReadTable(dataTable) == true)
				{
					foreach(DataRow dataRow in dataTable.Rows)
					{
						// Each row becomes its own chain from the root object down to one "name:
						// value" leaf. The chains are then merged by object name, so rows of the
						// same object share one branch.
						TreeNode parentTreeNode = new TreeNode();
						parentTreeNode.Name = parentTreeNode.Text = dataRow["ObjectName"].ToString().Trim();
						parentTreeNode.Nodes.Add(new TreeNode(dataRow["AttributeName"].ToString().Trim() + @":  " + dataRow["AttributeValue"].ToString().Trim()));

						if(dataRow.IsNull("ParentObjectId") == false)
						{
							parentTreeNode = AddParent(parentTreeNode, dataRow["ParentObjectId"].ToString());
						}
						
						TreeNodeCollection collection = treeViewAttributes.Nodes;
						// Merge the freshly built chain (root object down to one attribute leaf)
						// into the existing tree: descend while a node with the same Name exists
						// at each level, then attach the remaining unmatched part. Each chain node
						// has exactly one child, so Nodes[0] follows the chain; the nameless leaf
						// ends it, as Mono's IndexOfKey matches an empty key.
						int index = collection.IndexOfKey(parentTreeNode.Name);
						while(index >= 0 && parentTreeNode.Nodes.Count > 0)
						{
							collection = collection[index].Nodes;
							parentTreeNode = parentTreeNode.Nodes[0];
							index = collection.IndexOfKey(parentTreeNode.Name);
						}
						collection.Add(parentTreeNode);
					}
				}
			}
			
			treeViewAttributes.ExpandAll();
			treeViewAttributes.EndUpdate();
			if(treeViewAttributes.Nodes.Count > 0)
			{
				treeViewAttributes.SelectedNode = treeViewAttributes.Nodes[0];
			}

			Cursor.Current = Cursors.Default;
		}

		#endregion
		
		#region Events

		private void treeViewDevices_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
            SetupTreeStructure(e);
		}

		private void exitToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void aboutToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			frmAbout AboutDlg = new frmAbout(null);
			AboutDlg.ShowDialog(this);
		}


		private void contentsToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Help is opened from the server's RootPath. If that registry read fails, the path is
			// empty and the file name is left starting with a backslash.
			String path;
			try
			{
				const String subkey = @"SOFTWARE\Intermec\SmartSystem\Server";
				RegistryKey tempKey = Registry.LocalMachine;
				RegistryKey sskey = tempKey.OpenSubKey(subkey);
				path = (String)sskey.GetValue("RootPath");
			}
			catch
			{
				path = "";
			}
			// A throwaway form is used as the help owner and is disposed as soon as ShowHelp
			// returns.
			using (Form dummyForm = new Form())
			{
				Help.ShowHelp(dummyForm, path + "\\home.chm", HelpNavigator.Topic, "AssetViewer-StartHere.htm");
			}
		}

		private void refreshToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			LoadGrid();
		}
		
		/// <summary>
		/// Writes the tree recursively. A node with children becomes an AttributeN element with a
		/// Name attribute, and a leaf becomes an AttributeN element holding its text. N grows by
		/// one per depth: for Power, then Battery, then "Voltage:  3.7", the output is Attribute1
		/// Name=Power, Attribute2 Name=Battery, Attribute3 text.
		/// </summary>
		private void ExportXMLNodeInformation(XmlWriter xmlWriter, TreeNodeCollection nodes, int level)
		{
			foreach(TreeNode node in nodes)
			{
				if(node.Nodes.Count > 0)
				{
					xmlWriter.WriteStartElement("Attribute" + level.ToString());
					xmlWriter.WriteAttributeString("Name", node.Text);
					
					ExportXMLNodeInformation(xmlWriter, node.Nodes, level + 1);
					
					xmlWriter.WriteEndElement();
				}
				else
				{
					xmlWriter.WriteElementString("Attribute" + level.ToString(), node.Text);
				}
			}
		}
		
		/// <summary>
		/// Repeats the attribute query and merge of SetupTreeStructure, but into a detached root
		/// node. deviceId is the node Name, meaning the view position, not the database DeviceID.
		/// </summary>
		private void ExportXMLTreeStructure(XmlWriter xmlWriter, String deviceId)
		{
			DataView sortedView = new DataView(Global.DbDeviceTable);
			sortedView.Sort = "GuiDisplay";
			DataRowView row = sortedView[Convert.ToInt16(deviceId)];
			
			String query = String.Format("select v.DeviceID, a.AttributeName, a.AttributeID, COALESCE(v.AttributeValue,a.DefaultValue) as AttributeValue, " + 
                                            "v.AttributeValueID, o.ObjectName, o.ObjectID, o.ParentObjectID, v.Instance, a.DataTypeID " + 
                                            "from AttributeValues v " +
                                                "join attributes a on v.AttributeID = a.AttributeID " +
                                                "join Objects o on a.ObjectID = o.ObjectID " +
                                            "where v.DeviceID = {0} " +
                                            "order by o.ObjectName, o.ParentObjectID, v.instance ", Convert.ToInt32(row["DeviceId"].ToString()));
			
			Global.DBReader.Query(query);
				
			DataTable dataTable = new DataTable();
			if(Global.DBReader.ReadTable(dataTable) == true)
			{
				// The root only collects the top-level object nodes; it is not itself written,
				// since only its children are passed to the writer.
				TreeNode rootDeviceNode = new TreeNode(deviceId);

				foreach(DataRow dataRow in dataTable.Rows)
				{
					TreeNode parentTreeNode = new TreeNode();
					parentTreeNode.Name = parentTreeNode.Text = dataRow["ObjectName"].ToString().Trim();
					parentTreeNode.Nodes.Add(new TreeNode(dataRow["AttributeName"].ToString().Trim() + @":  " + dataRow["AttributeValue"].ToString().Trim()));

					if(dataRow.IsNull("ParentObjectId") == false)
					{
						parentTreeNode = AddParent(parentTreeNode, dataRow["ParentObjectId"].ToString());
					}
					
					TreeNodeCollection collection = rootDeviceNode.Nodes;
					int index = collection.IndexOfKey(parentTreeNode.Name);
					while(index >= 0 && parentTreeNode.Nodes.Count > 0)
					{
						collection = collection[index].Nodes;
						parentTreeNode = parentTreeNode.Nodes[0];
						index = collection.IndexOfKey(parentTreeNode.Name);
					}
					collection.Add(parentTreeNode);
				}

				ExportXMLNodeInformation(xmlWriter, rootDeviceNode.Nodes, 1);
			}
		}
		
		/// <summary>
		/// Writes SSAssets, then one AssetGroup per category node, then one Asset per device with
		/// its attribute tree. The export follows the current device tree, so it reflects the last
		/// refresh.
		/// </summary>
		private void exportInformationToXMLFileToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			dlg.AddExtension = true;
			dlg.CheckFileExists = false;
			dlg.CheckPathExists = true;
			dlg.FileName = "assets.xml";
			dlg.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
			dlg.RestoreDirectory = true;
		
			if (dlg.ShowDialog() != DialogResult.OK)
			{
				return;
			}

			String fileName = dlg.FileName;
			
			XmlWriter xmlWriter = null;
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;
				settings.IndentChars = "\t";

				// XmlWriter.Create replaces an existing file of the same name.
				xmlWriter = XmlWriter.Create(fileName, settings);
	
				xmlWriter.WriteStartElement("SSAssets");
				
				foreach(TreeNode deviceTypeNode in treeViewDevices.Nodes)
				{
					try
					{
						// An error inside one group is reported and the loop moves on to the next
						// group.
						xmlWriter.WriteStartElement("AssetGroup");
						xmlWriter.WriteAttributeString("GroupName", deviceTypeNode.Text);

						foreach(TreeNode deviceNode in deviceTypeNode.Nodes)
						{
							xmlWriter.WriteStartElement("Asset");
							xmlWriter.WriteAttributeString("AssetName", deviceNode.Text);

							ExportXMLTreeStructure(xmlWriter, deviceNode.Name);
							
							xmlWriter.WriteEndElement();
						}
						
						xmlWriter.WriteEndElement();
					}
					catch(Exception exc)
					{
						MessageBox.Show("Error exporting node data: " + exc.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				
				xmlWriter.WriteEndElement();
			}
			catch(Exception exc)
			{
				MessageBox.Show("Error exporting data: " + exc.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// The writer is closed even after an error, so whatever was written is flushed to
				// the file.
				if (xmlWriter != null)
					xmlWriter.Close();
				Cursor.Current = Cursors.Default;
			}
		}

		#endregion

		private void assetHistoryToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// A node with a parent is a device node; group nodes and no selection get the error
			// message instead.
			if (treeViewDevices.SelectedNode != null && treeViewDevices.SelectedNode.Parent != null) // Click on device
			{
				DataView sortedView = new DataView(Global.DbDeviceTable);
				sortedView.Sort = "GuiDisplay";
				DataRowView row = sortedView[Convert.ToInt16(treeViewDevices.SelectedNode.Name)];

                frmAssetHistory dlg = new frmAssetHistory(literals, row["UniqueIdentifier"].ToString());
				dlg.ShowDialog(this);
			}
			else
			{
                MessageBox.Show("You must first select the device you would like to view the history for.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void deleteToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
            // The list is reloaded only when the dialog ends with OK.
            frmDelete Del = new frmDelete(literals, Global.DBReader, afilter);
			Del.ShowDialog();
			if(Del.DialogResult == DialogResult.OK)
			{
				refreshToolStripMenuItem_Click(sender, e);
			}
		}

        private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmPreference Pref = new frmPreference(literals);
            Pref.ShowDialog();
			// Control.Refresh only repaints the form; it does not reload the device list.
			Refresh();
			// The preferences dialog reports a failed connection by ending with Abort.
			if(Pref.DialogResult == DialogResult.Abort) // in case there is a connection error
			{
                MessageBox.Show(prefError);
			}
            // The dialog's open connection is closed here, after the dialog has been dismissed.
            if (Pref.m_connected == true)
            {
                Pref.m_ssapi.Disconnect();
            }
        }

		private void attachedDevicesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// this menu item only applies to devices not objects
			if (treeViewDevices.SelectedNode != null && treeViewDevices.SelectedNode.Parent != null)
			{
				DataView sortedView = new DataView(Global.DbDeviceTable);
				sortedView.Sort = "GuiDisplay";
				// Opens the report for devices attached to this one. A group node or no selection
				// does nothing and shows no message.
				DataRowView row = sortedView[Convert.ToInt16(treeViewDevices.SelectedNode.Name)];
                frmComparisonReport dlg = new frmComparisonReport(literals, Convert.ToInt32(row["DeviceId"].ToString()), row["UniqueIdentifier"].ToString(), frmComparisonReport.REPORT_TYPE.ATTACHED_DEVICES);
				dlg.ShowDialog();
			}
		}

        private void searchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmTemplateSelection tempDlg = new frmTemplateSelection(literals);
            tempDlg.ShowDialog();
        }

        private void deviceAttachedToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeViewDevices.SelectedNode != null && treeViewDevices.SelectedNode.Parent != null)
            {
                DataView sortedView = new DataView(Global.DbDeviceTable);
                sortedView.Sort = "GuiDisplay";
                DataRowView row = sortedView[Convert.ToInt16(treeViewDevices.SelectedNode.Name)];
                // Same lookup as the attached-devices handler, but opens the report type for the
                // devices this one is attached to.
                frmComparisonReport dlg = new frmComparisonReport(literals, Convert.ToInt32(row["DeviceId"].ToString()), row["UniqueIdentifier"].ToString(), frmComparisonReport.REPORT_TYPE.DEVICES_ATTACED);
                dlg.ShowDialog();
            }
        }

		private void treeViewDevices_MouseUp(object sender, MouseEventArgs e)
		{
			try
			{
				// Right-clicking selects the node under the pointer, so the context menu handlers
				// act on that node. The selection change also reloads the attribute tree.
				if (e.Button == MouseButtons.Right)
				{
					Point p = new Point(e.X, e.Y);
					// GetNodeAt returns null over empty space, which clears the selection. The
					// context menu handlers then find no device.
					TreeNode theNode = treeViewDevices.GetNodeAt(p);
					if (treeViewDevices.SelectedNode != theNode)
					{
						treeViewDevices.SelectedNode = theNode;
					}
					this.Refresh();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components such as the context menu strip are registered with components and are
            // released here.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportInformationToXMLFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.assetHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.attachedDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceAttachedToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeViewDevices = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAssetHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAttachedDevices = new System.Windows.Forms.ToolStripMenuItem();
            this.devicesAttachedToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.treeViewAttributes = new System.Windows.Forms.TreeView();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelRecords = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(632, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportInformationToXMLFileToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // exportInformationToXMLFileToolStripMenuItem
            // 
            this.exportInformationToXMLFileToolStripMenuItem.Name = "exportInformationToXMLFileToolStripMenuItem";
            this.exportInformationToXMLFileToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.exportInformationToXMLFileToolStripMenuItem.Text = "Export";
            this.exportInformationToXMLFileToolStripMenuItem.Click += new System.EventHandler(this.exportInformationToXMLFileToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(103, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deleteToolStripMenuItem,
            this.toolStripSeparator4,
            this.searchToolStripMenuItem,
            this.toolStripSeparator5,
            this.preferencesToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.deleteToolStripMenuItem.Text = "Delete Asset History";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(180, 6);
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.searchToolStripMenuItem.Text = "Search";
            this.searchToolStripMenuItem.Click += new System.EventHandler(this.searchToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(180, 6);
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(183, 22);
            this.preferencesToolStripMenuItem.Text = "Preferences";
            this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.toolStripSeparator1,
            this.assetHistoryToolStripMenuItem,
            this.attachedDevicesToolStripMenuItem,
            this.deviceAttachedToToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(176, 6);
            // 
            // assetHistoryToolStripMenuItem
            // 
            this.assetHistoryToolStripMenuItem.Name = "assetHistoryToolStripMenuItem";
            this.assetHistoryToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.assetHistoryToolStripMenuItem.Text = "Asset History";
            this.assetHistoryToolStripMenuItem.Click += new System.EventHandler(this.assetHistoryToolStripMenuItem_Click);
            // 
            // attachedDevicesToolStripMenuItem
            // 
            this.attachedDevicesToolStripMenuItem.Name = "attachedDevicesToolStripMenuItem";
            this.attachedDevicesToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.attachedDevicesToolStripMenuItem.Text = "Attached Devices";
            this.attachedDevicesToolStripMenuItem.Click += new System.EventHandler(this.attachedDevicesToolStripMenuItem_Click);
            // 
            // deviceAttachedToToolStripMenuItem
            // 
            this.deviceAttachedToToolStripMenuItem.Name = "deviceAttachedToToolStripMenuItem";
            this.deviceAttachedToToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.deviceAttachedToToolStripMenuItem.Text = "Device Attached To";
            this.deviceAttachedToToolStripMenuItem.Click += new System.EventHandler(this.deviceAttachedToToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contentsToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // contentsToolStripMenuItem
            // 
            this.contentsToolStripMenuItem.Name = "contentsToolStripMenuItem";
            this.contentsToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.contentsToolStripMenuItem.Text = "Contents";
            this.contentsToolStripMenuItem.Click += new System.EventHandler(this.contentsToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(129, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 24);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeViewDevices);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.treeViewAttributes);
            this.splitContainer1.Size = new System.Drawing.Size(632, 400);
            this.splitContainer1.SplitterDistance = 210;
            this.splitContainer1.TabIndex = 1;
            // 
            // treeViewDevices
            // 
            this.treeViewDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewDevices.BackColor = System.Drawing.Color.AliceBlue;
            this.treeViewDevices.ContextMenuStrip = this.contextMenuStrip1;
            this.treeViewDevices.HotTracking = true;
            this.treeViewDevices.Location = new System.Drawing.Point(0, 0);
            this.treeViewDevices.Name = "treeViewDevices";
            this.treeViewDevices.Size = new System.Drawing.Size(209, 397);
            this.treeViewDevices.TabIndex = 0;
            this.treeViewDevices.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeViewDevices_MouseUp);
            this.treeViewDevices.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewDevices_AfterSelect);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAssetHistory,
            this.toolStripMenuItemAttachedDevices,
            this.devicesAttachedToToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(185, 70);
            // 
            // toolStripMenuItemAssetHistory
            // 
            this.toolStripMenuItemAssetHistory.Name = "toolStripMenuItemAssetHistory";
            this.toolStripMenuItemAssetHistory.Size = new System.Drawing.Size(184, 22);
            this.toolStripMenuItemAssetHistory.Text = "Asset History";
            this.toolStripMenuItemAssetHistory.Click += new System.EventHandler(this.assetHistoryToolStripMenuItem_Click);
            // 
            // toolStripMenuItemAttachedDevices
            // 
            this.toolStripMenuItemAttachedDevices.Name = "toolStripMenuItemAttachedDevices";
            this.toolStripMenuItemAttachedDevices.Size = new System.Drawing.Size(184, 22);
            this.toolStripMenuItemAttachedDevices.Text = "Attached Devices";
            this.toolStripMenuItemAttachedDevices.Click += new System.EventHandler(this.attachedDevicesToolStripMenuItem_Click);
            // 
            // devicesAttachedToToolStripMenuItem
            // 
            this.devicesAttachedToToolStripMenuItem.Name = "devicesAttachedToToolStripMenuItem";
            this.devicesAttachedToToolStripMenuItem.Size = new System.Drawing.Size(184, 22);
            this.devicesAttachedToToolStripMenuItem.Text = "Devices Attached To";
            this.devicesAttachedToToolStripMenuItem.Click += new System.EventHandler(this.deviceAttachedToToolStripMenuItem_Click);
            // 
            // treeViewAttributes
            // 
            this.treeViewAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewAttributes.FullRowSelect = true;
            this.treeViewAttributes.Location = new System.Drawing.Point(1, 0);
            this.treeViewAttributes.Name = "treeViewAttributes";
            this.treeViewAttributes.Size = new System.Drawing.Size(417, 397);
            this.treeViewAttributes.TabIndex = 1;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelRecords});
            this.statusStrip.Location = new System.Drawing.Point(0, 424);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(632, 22);
            this.statusStrip.TabIndex = 2;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabelRecords
            // 
            this.toolStripStatusLabelRecords.Name = "toolStripStatusLabelRecords";
            this.toolStripStatusLabelRecords.Size = new System.Drawing.Size(46, 17);
            this.toolStripStatusLabelRecords.Text = "Records";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 446);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.statusStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(600, 150);
            this.Name = "frmMain";
            this.Text = "SmartSystems Asset  Viewer";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
