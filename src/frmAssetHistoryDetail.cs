/*
 * Displays one XML message as a fully expanded tree. The constructor only stores the string, and
 * the Load handler parses it. The recursive AddNode then creates a tree node for each XML node,
 * with NameWithAttributes building each label. Parse errors and other errors are reported in a
 * message box, and the form stays open.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;

namespace Intermec.Application.SmartSystems.AssetViewer
{
	public class frmAssetHistoryDetail : System.Windows.Forms.Form
	{
        private IContainer components;
        private TreeView treeViewHistoryDetails;
        private Button buttonOk;
        private string assetDetails = string.Empty;

		public frmAssetHistoryDetail(string AssetDetails)
		{
            InitializeComponent();
            assetDetails = AssetDetails;
        }

        /// <summary>
        /// Appends each attribute as a space-separated name and value, so the name Asset with
        /// id="7" gives "Asset id 7"; a null collection, as on text nodes, leaves the name
        /// unchanged.
        /// </summary>
        private string NameWithAttributes(string name, XmlAttributeCollection attrColl)
        {
            string NameWithAttr = name;
            for (int i = 0; ((attrColl != null) && (i < attrColl.Count)); i++)
                NameWithAttr += " " + attrColl.Item(i).Name + " " + attrColl.Item(i).Value;
            return NameWithAttr;
        }

        private void AddNode(XmlNode inXmlNode, TreeNode inTreeNode)
        {
            if (inXmlNode.HasChildNodes)
            {

                XmlNodeList nodeList;
                XmlNode xNode;
                TreeNode tNode;
                nodeList = inXmlNode.ChildNodes;
                // Each child's tree node is added to inTreeNode, which starts empty, so Nodes[i]
                // is the node just added for child i.
                for (int i = 0; i <= nodeList.Count - 1; i++)
                {
                    xNode = inXmlNode.ChildNodes[i];
                    inTreeNode.Nodes.Add(new TreeNode(NameWithAttributes(xNode.Name, xNode.Attributes)));
                    tNode = inTreeNode.Nodes[i];
                    AddNode(xNode, tNode);
                }
            }
            else
            {

                // A leaf's label is replaced by its own trimmed XML. For <Level>80</Level>, the
                // text child first gets the label #text and then becomes 80 here.
                inTreeNode.Text = NameWithAttributes(inXmlNode.OuterXml.Trim(), inXmlNode.Attributes);
            }
        }

        private void frmAssetHistoryDetail_Load(object sender, EventArgs e)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDataDocument();
                // With no resolver, no external resource named in the document is loaded during
                // parsing.
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(assetDetails);
                // BeginUpdate and EndUpdate keep the tree from repainting while nodes are being
                // added.
                treeViewHistoryDetails.BeginUpdate();
                treeViewHistoryDetails.Nodes.Clear();

                treeViewHistoryDetails.Nodes.Add(new TreeNode(NameWithAttributes(xmlDoc.DocumentElement.Name, xmlDoc.DocumentElement.Attributes)));
                TreeNode tNode = treeViewHistoryDetails.Nodes[0];
                AddNode(xmlDoc.DocumentElement, tNode);
                treeViewHistoryDetails.ExpandAll();
                treeViewHistoryDetails.EndUpdate();
                treeViewHistoryDetails.SelectedNode = treeViewHistoryDetails.Nodes[0];
            }
            catch (XmlException XmlEx)
            {
                MessageBox.Show(XmlEx.Message);
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            this.Close();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssetHistoryDetail));
            this.treeViewHistoryDetails = new System.Windows.Forms.TreeView();
            this.buttonOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // treeViewHistoryDetails
            // 
            this.treeViewHistoryDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewHistoryDetails.Location = new System.Drawing.Point(12, 12);
            this.treeViewHistoryDetails.Name = "treeViewHistoryDetails";
            this.treeViewHistoryDetails.Size = new System.Drawing.Size(743, 426);
            this.treeViewHistoryDetails.TabIndex = 1;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonOk.Location = new System.Drawing.Point(346, 452);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // frmAssetHistoryDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(767, 487);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.treeViewHistoryDetails);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAssetHistoryDetail";
            this.Text = "SmartSystems Asset History Detail";
            this.Load += new System.EventHandler(this.frmAssetHistoryDetail_Load);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
