/*
 * Lists devices on the left and, for the device picked there, its object and attribute tree on the
 * right, in one of three modes chosen at construction. In comparison mode the template device's
 * non-null attribute values are read as criteria such as ">= 50". Every other device's values are
 * tested against them, and only devices that fail none are listed. The two attachment modes list
 * the devices linked to or from the given device in Devices2Devices. Load fills matchedDeviceIds
 * and LoadGrid turns that list into grouped nodes whose Name is a row position; selecting a node
 * hands that position to SetupTreeStructure, which rebuilds the same sorted and filtered view to
 * find the row.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace Intermec.Application.SmartSystems.AssetViewer
{
    public partial class frmComparisonReport : Form
    {
        //Variables
        ArrayList matchedDeviceIds = new ArrayList();
        /// <summary>
        /// Ids of devices that failed at least one criterion; FindDevicesThatQualify strikes them
        /// from matchedDeviceIds, whose string ids feed the IN filter built by LoadGrid and
        /// SetupTreeStructure.
        /// </summary>
        ArrayList unmatchedDeviceIds = new ArrayList();
        /// <summary>
        /// The template device in comparison mode, or the device whose attachments are listed in
        /// the two attachment modes.
        /// </summary>
        private int DeviceId;
        private string compareCriteria = string.Empty;
        private string deviceName = string.Empty;

        /// <summary>
        /// Rows from the Load query: the template device itself, or the attached devices. Refresh
        /// reuses it in attachment mode without querying again.
        /// </summary>
        private DataTable templateDataTable;
        /// <summary>
        /// The template device's non-null attribute rows; each AttributeValue is a criterion string
        /// parsed by CompareAttribute. Filled only in comparison mode, and it must be filled before
        /// FindDevicesThatQualify runs.
        /// </summary>
        private DataTable templateAttributesDataTable;
        /// <summary>
        /// Every non-template device's attribute values, replaced on each FindDevicesThatQualify
        /// call.
        /// </summary>
        private DataTable attributeDataTable;

        private REPORT_TYPE reportType;
        /// <summary>
        /// Chooses the Load query and whether Refresh re-runs the comparison or relists the
        /// attached devices.
        /// </summary>
        public enum REPORT_TYPE { COMPARISON_REPORT, ATTACHED_DEVICES, DEVICES_ATTACED };

        /// <summary>
        /// Default English texts; processNode replaces them from the literals, and the report code
        /// joins them into the status bar and the criteria box.
        /// </summary>
        private string labelOf = " of ";
        private string labelDevices = " Devices.";
        private string runReport = "Run Report of all assets where: ";
        private string andText = "and ";
        private string attachedAssetsFor = "Attached Assets for: ";
        private string attachedAssetsTo = "Asset Attached to: ";

        public frmComparisonReport(string literals, int deviceId, string deviceName, REPORT_TYPE reportType)
        {
            // InitializeComponent has to run first, because loadLiterals overwrites the designer's
            // menu, label and title texts. With null literals, the defaults stay.
            InitializeComponent();
            DeviceId = deviceId;
            this.reportType = reportType;
            this.deviceName = deviceName;
            if (literals != null)
            {
                loadLiterals(literals);
            }
        }

        private void loadLiterals(string literals)
        {
            StringReader stringReader = new StringReader(literals);
            XmlTextReader xmlReader = new XmlTextReader(stringReader);
            // No resolver, so parsing fetches no external DTD or entity.
            xmlReader.XmlResolver = null;
            while (xmlReader.Read())
            {
                // Same walk as Global.LoadLiterals, fixed to the section named after this form:
                // only elements between its start and end tags reach processNode.
                if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "frmComparisonReport")
                {
                    while (xmlReader.Read())
                    {
                        switch (xmlReader.NodeType)
                        {
                            case XmlNodeType.Element:
                                processNode(xmlReader);
                                break;

                            case XmlNodeType.EndElement:
                                if (xmlReader.Name == "frmComparisonReport")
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
        /// ReadString stops on the element's end tag, so the Read that follows lands on the next
        /// sibling. An unknown element name is skipped over one node at a time, and its
        /// child elements are looked up by name too.
        /// </summary>
        private void processNode(XmlTextReader xmlReader)
        {
            switch (xmlReader.Name.ToString())
            {
                case "Menu_View":
                    viewToolStripMenuItem.Text = xmlReader.ReadString();
                    break;

                case "MenuItem_Refresh":
                    refreshToolStripMenuItem.Text = xmlReader.ReadString();
                    break;

                case "LabelText_NoMatchingDevices":
                    textBoxNoMatchingEntries.Text = xmlReader.ReadString();
                    break;

                case "Title":
                    this.Text = xmlReader.ReadString();
                    break;

                case "RunReportText":
                    runReport=xmlReader.ReadString();
                    break;

                case "AttachedAssetsFor":
                    attachedAssetsFor = xmlReader.ReadString();
                    break;

                case "AttachedAssetsTo":
                    attachedAssetsTo = xmlReader.ReadString();
                    break;

                case "AndText":
                    andText = xmlReader.ReadString();
                    break;

                case "Label_Of":
                    labelOf = xmlReader.ReadString();
                    break;

                case "Label_Devices":
                    labelDevices = xmlReader.ReadString();
                    break;
            }
        }

        /// <summary>
        /// Wraps treeNode in a node for the Objects row parentId and recurses up through
        /// ParentObjectId, returning the topmost node of the chain. For an object C under B under
        /// A, the result is A over B over C. Returns null when no row is read.
        /// </summary>
        TreeNode AddParent(TreeNode treeNode, string parentId)
        {
            string SelectString =
                string.Format("select ObjectName, ObjectId, ParentObjectId from Objects where ObjectId = {0}",
                parentId);

            // parentId goes into the SQL unquoted, so it must be a numeric id as text.
            Global.DBReader.Query(SelectString);
            DataTable DataTable = new DataTable();
            DataTable.Clear();
            TreeNode tn=null;
            if (Global.DBReader.ReadTable(DataTable))
            {
                foreach (DataRow row in DataTable.Rows)
                {
                    tn = new TreeNode();
                    tn.Name = tn.Text = row["ObjectName"].ToString().Trim();
                    tn.Nodes.Add(treeNode);

                    if (!row.IsNull("ParentObjectId"))
                    {
                        tn = AddParent(tn, row["ParentObjectId"].ToString());
                    }
                }
            }
            return tn;
        }

        /// <summary>
        /// e.Node.Name holds the node's position in the view that LoadGrid iterated, so the sort
        /// and filter here must stay identical to LoadGrid's, or the wrong device row is read.
        /// </summary>
        private void SetupTreeStructure(TreeViewEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            DataView dv = new DataView(Global.DbDeviceTable);
            dv.Sort = "GuiDisplay";
            string deviceString = string.Empty;
            foreach (string deviceId in matchedDeviceIds)
            {
                deviceString += deviceId + ", ";
            }

            // With no matched ids no filter is set, but LoadGrid then left the device tree empty.
            if (deviceString.Length > 0)
            {
                textBoxNoMatchingEntries.Visible = false;
                deviceString = deviceString.TrimEnd(' ');
                deviceString = deviceString.TrimEnd(',');

                dv.RowFilter = "DeviceId in (" + deviceString + ")";
            }
            treeViewAttributes.BeginUpdate();
            treeViewAttributes.Nodes.Clear();
            // Positions are zero-based, hence the +1: a node named "2" in a view of 5 rows shows
            // "3 of 5 Devices." with the default labels. Group nodes carry the position of their
            // first device.
            toolStripStatusLabelRecords.Text = Convert.ToInt32(e.Node.Name) +1 + labelOf + dv.Count.ToString() + labelDevices;

            DataRowView drv = dv[Convert.ToInt16(e.Node.Name)];
            
            // Only device nodes have a parent; a selected group node leaves the attribute pane
            // empty and shows the criteria text instead.
            if (e.Node.Parent!=null)
            {
                textBoxComparisonCriteria.Visible = false;
                // Falls back to the attribute's DefaultValue where the device has none; ordering
                // by object, parent and instance keeps one object's rows together.
                string attributeString =
                string.Format("select v.DeviceID, a.AttributeName, a.AttributeID, COALESCE(v.AttributeValue,a.DefaultValue) as AttributeValue, v.AttributeValueID, o.ObjectName, o.ObjectID, o.ParentObjectID, v.Instance, a.DataTypeID from AttributeValues v join attributes a on v.AttributeID = a.AttributeID join Objects o on a.ObjectID = o.ObjectID where v.DeviceID = {0} order by o.ObjectName, o.ParentObjectID, v.instance ",
                drv["DeviceId"].ToString());
                Global.DBReader.Query(attributeString);
                DataTable DataTable2 = new DataTable();
                if (Global.DBReader.ReadTable(DataTable2))
                {
                    foreach (DataRow row in DataTable2.Rows)
                    {
                        // Each row becomes its own chain: an object node over one "Name:  Value"
                        // leaf, then wrapped in its ancestors by AddParent.
                        TreeNode tn = new TreeNode();
                        tn.Name = tn.Text = row["ObjectName"].ToString().Trim();
                        tn.Nodes.Add(new TreeNode(row["AttributeName"].ToString().Trim() + ":  " + row["AttributeValue"].ToString().Trim()));

                        if (!row.IsNull("ParentObjectId"))
                        {
                            tn = AddParent(tn, row["ParentObjectId"].ToString());
                        }
                        // This descends through existing nodes that share the same name at each
                        // level, so it merges the new chain into the tree. Only the first
                        // unmatched part of the chain is added. Each new chain has exactly one
                        // child per level, which is why Nodes[0] is used; the nameless leaf ends
                        // the descent, as Mono's IndexOfKey matches an empty key.
                        TreeNodeCollection tn2 = treeViewAttributes.Nodes;
                        int index = tn2.IndexOfKey(tn.Name);
                        while (index >= 0 && tn.Nodes.Count > 0)
                        {
                            tn2 = tn2[index].Nodes;
                            tn = tn.Nodes[0];
                            index = tn2.IndexOfKey(tn.Name);
                        }
                        tn2.Add(tn);
                    }
                }
            }
            else
            {
                textBoxComparisonCriteria.Visible = true;
            }
            treeViewAttributes.ExpandAll();

            treeViewAttributes.EndUpdate();
            if (treeViewAttributes.Nodes.Count > 0)
            {
                treeViewAttributes.SelectedNode = this.treeViewAttributes.Nodes[0];
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Rebuilds the device tree from matchedDeviceIds, sorted by GuiDisplay, with one top-level
        /// group per run of equal GuiDisplay values and one child per device. Both kinds of node
        /// get Name = position in the view, which SetupTreeStructure uses to index back into it.
        /// Example: sorted rows Printer, Printer, Scanner give group Printer "0" with devices "0"
        /// and "1", then group Scanner "2" with device "2".
        /// </summary>
        private void LoadGrid()
        {
            //Reload Devices
            Cursor.Current = Cursors.WaitCursor;
            treeViewDevices.BeginUpdate();
            treeViewDevices.Nodes.Clear();
            string lastDeviceType = null;
            // Index of the current group in treeViewDevices.Nodes; it starts at -1, so the first
            // group makes it 0.
            int dTypeCount = -1;
            int recordCount = 0;
            TreeNode tn;


            DataView dv = new DataView(Global.DbDeviceTable);
            dv.Sort = "GuiDisplay";
            // Builds text such as "7, 9, 12" for the IN filter; repeated ids from the match list
            // change nothing inside IN.
            string deviceString = string.Empty;
            foreach (string deviceId in matchedDeviceIds)
            {
                deviceString += deviceId + ", ";
            }
            if (deviceString.Length > 0)
            {
                textBoxNoMatchingEntries.Visible = false;
                deviceString = deviceString.TrimEnd(' ');
                deviceString = deviceString.TrimEnd(',');
                dv.RowFilter = "DeviceId in (" + deviceString + ")";
 
                foreach (DataRowView drv in dv)
                {

                    // Sorting by GuiDisplay puts equal values next to each other, so comparing
                    // with the previous row is enough to start a new group.
                    if (drv["GuiDisplay"].ToString() != lastDeviceType)
                    {
                        lastDeviceType = drv["GuiDisplay"].ToString();
                        tn = new TreeNode();
                        tn.Name = recordCount.ToString();
                        tn.Text = lastDeviceType;
                        tn.ImageIndex = -1;
                        treeViewDevices.Nodes.Add(tn);
                        dTypeCount++;
                    }
                    tn = new TreeNode();
                    tn.Name = recordCount.ToString();
                    tn.Text = drv["UniqueIdentifier"].ToString();

                    tn.ImageIndex = Convert.ToInt16(drv["ImageIndex"].ToString());
                    tn.SelectedImageIndex = tn.ImageIndex;

                    treeViewDevices.Nodes[dTypeCount].Nodes.Add(tn);
                    recordCount++;
                }

                // The image list is attached after the nodes are built; each device node uses its
                // row's ImageIndex column both unselected and selected.
                treeViewDevices.ImageList = Global.DisplayImageList;
                treeViewDevices.ImageIndex = -1;
                treeViewDevices.ExpandAll();
            }
            else
            {
                // No matching ids: the tree stays empty and the placeholder text is shown.
                textBoxNoMatchingEntries.Visible = true;
            }
            treeViewDevices.EndUpdate();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// attributeComparison is shaped like "op value" or "not op value", for example "&gt;= 10"
        /// or "not begins AB". The operator is the text before the first space, searching from
        /// position 4 when the prefix is "not". Both comparisons are culture-sensitive string compares,
        /// not numeric ones, so "9" &gt; "10". An unknown operator returns false. A comparison
        /// string with no space makes IndexOf return -1 and Substring throw.
        /// </summary>
        private bool CompareAttribute(string attributeValue, string attributeComparison)
        {
            string greaterLess, value;
            int start = 0;
            if (attributeComparison.StartsWith("not"))
            {
                 start = 4;
            }
            // A leading "not" makes the operator two words, so the search for its ending space
            // starts past "not ". For "not begins AB", IndexOf(' ', 4) is 10, giving "not begins",
            // and IndexOf(' ', 5) + 1 is 11, giving "AB". For ">= 10", both searches find 2,
            // giving ">=" and "10".
            greaterLess= attributeComparison.Substring(0, attributeComparison.IndexOf(' ', start));
            // Everything after that space is the value, spaces included, so "= a b" compares
            // against "a b".
            value = attributeComparison.Substring(attributeComparison.IndexOf(' ',start+1) + 1);

            // The criterion value is on the left of CompareTo, so each case reads "attributeValue
            // op value". For "> 5" and an attribute of "7", "5".CompareTo("7") is negative and the
            // test passes.
            switch (greaterLess)
            {
                case ">":
                    if (value.CompareTo(attributeValue)<0)
                        return true;
                    break;
                case ">=":
                    if (value.CompareTo(attributeValue) <= 0)
                        return true;
                    break;
                case "<":
                    if (value.CompareTo(attributeValue) >0)
                        return true;
                    break;
                case "<=":
                    if (value.CompareTo(attributeValue) >= 0)
                        return true;
                    break;
                case "=":
                    if (value.CompareTo(attributeValue) == 0)
                        return true;
                    break;
                case "<>":
                case "!=":
                    if (value.CompareTo(attributeValue) != 0)
                        return true;
                    break;

                // The text operators test the device's value against the criterion text, and the
                // "not" forms invert them.
                case "begins":
                    if (attributeValue.StartsWith(value))
                        return true;
                    break;
                case "not begins":
                    if (attributeValue.StartsWith(value) == false)
                        return true;
                    break;

                case "ends":
                    if (attributeValue.EndsWith(value))
                        return true;
                    break;
                case "not ends":
                    if (attributeValue.EndsWith(value) == false)
                        return true;
                    break;

                case "contains":
                    if (attributeValue.Contains(value))
                        return true;
                    break;
                case "not contains":
                    if (attributeValue.Contains(value) == false)
                       return true;
                    break;
            }         
            return false;
        }
      
        /// <summary>
        /// Tests every non-template device against each criterion in templateAttributesDataTable,
        /// which Load must fill first. A device ends up in matchedDeviceIds only if it passed at
        /// least one criterion and failed none. A device with no value for an attribute is not
        /// tested on it, so a missing attribute never excludes it. If the read fails, both lists
        /// keep their previous contents.
        /// </summary>
        private void FindDevicesThatQualify()
        {
            Cursor.Current = Cursors.WaitCursor;
            attributeDataTable = new DataTable();
            string queryString = "select v.DeviceID, a.AttributeName, a.AttributeID, COALESCE(v.AttributeValue,a.DefaultValue) as AttributeValue, v.AttributeValueID, o.ObjectName, o.ObjectID, o.ParentObjectID, v.Instance, a.DataTypeID from AttributeValues v join attributes a on v.AttributeID = a.AttributeID join Objects o on a.ObjectID = o.ObjectID join Devices d on v.DeviceID = d.DeviceId where AttributeValue IS NOT NULL and d.DeviceName <> 'Template' order by v.DeviceId, o.ObjectName, o.ParentObjectID, v.instance";

            Global.DBReader.Query(queryString);
            if (Global.DBReader.ReadTable(attributeDataTable))
            {
                this.matchedDeviceIds.Clear();
                this.unmatchedDeviceIds.Clear();

                string lastAttributeId = string.Empty;
                DataView dv = new DataView(attributeDataTable);
                // Sorted by AttributeId so that each RowFilter below selects one attribute's rows
                // across all devices.
                dv.Sort = "AttributeId";

                foreach (DataRow rr in templateAttributesDataTable.Rows)
                {
                    // The filter is reset only when the attribute changes; consecutive criteria on
                    // the same attribute reuse the filtered rows.
                    if (lastAttributeId != rr["AttributeId"].ToString())
                    {
                        lastAttributeId = rr["AttributeId"].ToString();
                        dv.RowFilter = "AttributeId = " + lastAttributeId;
                    }

                    foreach (DataRowView d in dv)
                    {
                        if (CompareAttribute(d["AttributeValue"].ToString(),rr["AttributeValue"].ToString()))
                        {
                            // A device is added once for each criterion it passes, so the list can
                            // hold duplicates; the removal loop below deletes every one of them.
                            this.matchedDeviceIds.Add(d["DeviceId"].ToString());
                        }
                        else
                        {
                            this.unmatchedDeviceIds.Add(d["DeviceId"].ToString());
                        }
                    }
                }
                //determine which IDs have failed - then remove from match list
                foreach (string deviceId in unmatchedDeviceIds)
                {
                    // Removes every copy, since a device that passed other criteria may appear
                    // several times. For matched [3, 5, 3] and unmatched [3], the result is [5].
                    int index = matchedDeviceIds.IndexOf(deviceId);
                    while (index >= 0)
                    {
                        matchedDeviceIds.RemoveAt(index);
                        index = matchedDeviceIds.IndexOf(deviceId);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the ancestor names from parentId upward, nearest first, each followed by '|'.
        /// For B under A, GetParents of B's id is "B|A|". Returns empty text when no row is read.
        /// </summary>
        private String GetParents(string parentId)
        {
            string ret = string.Empty;
            string SelectString =
                string.Format("select ObjectName, ObjectId, ParentObjectId from Objects where ObjectId = {0}",
                parentId);

            Global.DBReader.Query(SelectString);
            DataTable DataTable = new DataTable();
            DataTable.Clear();
            if (Global.DBReader.ReadTable(DataTable))
            {
                foreach (DataRow row in DataTable.Rows)
                {
                    ret += row["ObjectName"].ToString().Trim() + "|";

                    if (!row.IsNull("ParentObjectId"))
                    {
                        ret += GetParents(row["ParentObjectId"].ToString());
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Picks one of three queries by reportType, each returning device rows with the same
        /// columns. The attachment modes list the returned devices directly. Comparison mode takes
        /// the first row, the template device, reads its criteria, shows them, and then runs
        /// FindDevicesThatQualify and LoadGrid. Nothing is listed when the query returns no rows.
        /// </summary>
        private void frmComparisonReport_Load(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            templateDataTable = new DataTable();

            string queryString = string.Empty;
            if (reportType == REPORT_TYPE.ATTACHED_DEVICES)
            {
                // Devices linked from this one: Devices2Devices rows with this DeviceID give their
                // SlaveDeviceID.
                queryString = string.Format("select d.DeviceID, d.DeviceName, d.UniqueIdentifier, t.DeviceType, f.Family, m.Model, m.ModelName, t.DeviceTypeID, f.FamilyID, m.ModelID from Devices d join Models m on d.ModelId = m.ModelID join family f on m.FamilyId = f.FamilyID join DeviceTypes t on f.DeviceTypeID = t.DeviceTypeID where DeviceID in (Select SlaveDeviceID from Devices2Devices where DeviceID = '{0}')", DeviceId.ToString());
            }
            else if (reportType == REPORT_TYPE.DEVICES_ATTACED)
            {
                // The reverse link: devices whose Devices2Devices rows name this one as
                // SlaveDeviceID.
                queryString = string.Format("select d.DeviceID, d.DeviceName, d.UniqueIdentifier, t.DeviceType, f.Family, m.Model, m.ModelName, t.DeviceTypeID, f.FamilyID, m.ModelID from Devices d join Models m on d.ModelId = m.ModelID join family f on m.FamilyId = f.FamilyID join DeviceTypes t on f.DeviceTypeID = t.DeviceTypeID where DeviceID in (Select DeviceID from Devices2Devices where SlaveDeviceID = '{0}')", DeviceId.ToString());
            }
            else
            {
                // Only the template device itself; its attributes supply the criteria below.
                queryString = string.Format("select d.DeviceID, d.DeviceName, d.UniqueIdentifier, dt.DeviceType, f.Family, m.Model, m.ModelName, dt.DeviceTypeID, m.FamilyID, m.ModelID from devices d join models m on m.modelid = d.modelid join family f on f.familyid = m.familyid join devicetypes dt on dt.devicetypeid=f.devicetypeid where d.DeviceId = {0}", DeviceId.ToString());
            }
            Global.DBReader.Query(queryString);

            if (Global.DBReader.ReadTable(templateDataTable) && templateDataTable.Rows.Count>0)
            {
                if (reportType == REPORT_TYPE.ATTACHED_DEVICES)
                {
                    textBoxComparisonCriteria.Text = attachedAssetsFor  + deviceName;

                    foreach (DataRow r in templateDataTable.Rows)
                    {

                        matchedDeviceIds.Add(r["DeviceId"].ToString());
                    }
                    LoadGrid();
                }
                else if (reportType == REPORT_TYPE.DEVICES_ATTACED)
                {
                    textBoxComparisonCriteria.Text = attachedAssetsTo + deviceName;
                    foreach (DataRow r in templateDataTable.Rows)
                    {

                        matchedDeviceIds.Add(r["DeviceId"].ToString());
                    }
                    LoadGrid();
                }
                else
                {
                    textBoxComparisonCriteria.Text = runReport;

                    // Only non-null values become criteria. Each stored value, such as ">= 50", is
                    // a comparison string for CompareAttribute, not a plain value.
                    string SelectString =
                        string.Format("select v.DeviceID, a.AttributeName, a.AttributeID, v.AttributeValue, v.AttributeValueID, o.ObjectName, o.ObjectID, o.ParentObjectID, a.DataTypeID from AttributeValues v join attributes a on v.AttributeID = a.AttributeID join Objects o on a.ObjectID = o.ObjectID where v.DeviceID = {0} AND v.AttributeValue IS NOT NULL order by o.ObjectName, o.ParentObjectID, v.instance ",
                        templateDataTable.Rows[0]["DeviceId"].ToString());
                    Global.DBReader.Query(SelectString);
                    templateAttributesDataTable = new DataTable();

                    if (Global.DBReader.ReadTable(templateAttributesDataTable))
                    {
                        bool first = true;
                        foreach (DataRow tr in templateAttributesDataTable.Rows)
                        {
                            // andText joins the criteria; the first one follows runReport
                            // directly.
                            if (!first)
                                textBoxComparisonCriteria.Text += andText;

                            if (!tr.IsNull("ParentObjectId"))
                            {
                                textBoxComparisonCriteria.Text += GetParents(tr["ParentObjectId"].ToString());
                            }                                
                            // Each criterion reads as ancestors, then Object|Attribute value, for
                            // example "Battery|Level >= 50 " for an object with no parent.
                            textBoxComparisonCriteria.Text += tr["ObjectName"].ToString() + "|" +
                            tr["AttributeName"].ToString() + " " + tr["AttributeValue"].ToString() + " ";
                            first = false;
                        }
                        FindDevicesThatQualify();
                        LoadGrid();
                    }
                }
            }
        }

        /// <summary>
        /// Comparison mode re-reads all device values but keeps the criteria read at Load.
        /// Attachment modes add the Load query's ids again without clearing the list first; the
        /// repeats leave LoadGrid's IN filter unchanged.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (reportType == REPORT_TYPE.COMPARISON_REPORT)
            {
                this.FindDevicesThatQualify();
            }
            else
            {
                foreach (DataRow r in templateDataTable.Rows)
                {

                    matchedDeviceIds.Add(r["DeviceId"].ToString());
                }
            }
            this.LoadGrid();
        }

        private void treeViewDevices_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Any selection, whether a group or a device, rebuilds the attribute pane.
            SetupTreeStructure(e);
        }
    }
}
