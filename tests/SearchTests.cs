/*
 * Tests saved searches through the Edit > Search dialogs: creating, editing, saving under another
 * name, validation messages and running a search into a comparison report. The helpers nest
 * Ui.When handlers in the order the dialogs open. The handler for the selection dialog registers
 * the handler for the entry dialog and then clicks, and each dialog is closed at the end so that
 * the click which opened it can return. Criteria are passed as flat triples of "Object/Attribute"
 * path, comparison index and value. Results are read back from list boxes, tree views, message
 * text and the AttributeValues table.
 */
using System.Linq;
using System.Windows.Forms;
using Intermec.Application.SmartSystems.AssetViewer;
using Xunit;

namespace AssetViewer.Tests
{
    public class SearchTests : ViewerTest
    {
        /// <summary>
        /// In the search entry dialog: adds each criterion ("Object/Attribute", comparison index,
        /// value), names the search and presses Save.
        /// </summary>
        static void Fill(frmTemplateEntry entry, string name, params object[] criteria)
        {
            TreeView available = Ui.Get<TreeView>(entry, "treeViewAttributes");
            // Criteria must come in whole triples, since each pass reads three entries. With none,
            // the loop is skipped and only the name is entered and saved.
            for (int i = 0; i < criteria.Length; i += 3)
            {
                string[] path = ((string)criteria[i]).Split('/');
                // The attribute node is found at any depth by its own text and its parent's text,
                // so "Battery/Status" picks the Status node under Battery rather than any other
                // node named Status.
                available.SelectedNode = available.Nodes.Cast<TreeNode>().SelectMany(All)
                    .First(n => n.Text == path[1] && n.Parent != null && n.Parent.Text == path[0]);
                // The casts require an int in the middle of each triple and strings around it;
                // other types throw.
                int comparison = (int)criteria[i + 1];
                string value = (string)criteria[i + 2];
                // Registered before the Add click because the attribute dialog opens modally from
                // it. Index 0 is later shown as "=", and index 10 is stored as "contains".
                Ui.When<frmTemplateAttributeEntry>(a =>
                {
                    Ui.Get<ComboBox>(a, "comboBoxComparison").SelectedIndex = comparison;
                    Ui.Get<TextBox>(a, "textBoxAttributeValue").Text = value;
                    Ui.Click(a, "buttonAdd");
                });
                Ui.Click(entry, "buttonAdd");
            }
            // The name is set only after the criteria. When Save refuses it, the entry dialog
            // stays open for the caller to retry or close.
            Ui.Get<TextBox>(entry, "textBoxTemplateName").Text = name;
            Ui.Click(entry, "buttonSave");
        }

        /// <summary>
        /// Yields the node followed by all its descendants, parents before children, so Fill can
        /// match attributes at every depth.
        /// </summary>
        static System.Collections.Generic.IEnumerable<TreeNode> All(TreeNode node)
        {
            return new[] { node }.Concat(node.Nodes.Cast<TreeNode>().SelectMany(All));
        }

        /// <summary>Saves a search through Edit > Search > New; returns the search selected after it.</summary>
        string SaveSearch(string name, params object[] criteria)
        {
            string selected = null;
            Ui.When<frmTemplateSelection>(selection =>
            {
                // The entry handler is set inside the selection handler because the entry dialog
                // can only appear once the selection dialog is up and New is clicked.
                Ui.When<frmTemplateEntry>(entry => Fill(entry, name, criteria));
                Ui.Click(selection, "buttonNew");
                // Read after New returns, when the entry dialog has closed, so it reflects the
                // list's selection after the save.
                selected = Ui.Get<ListBox>(selection, "listBoxSearches").SelectedItem as string;
                // Closing the selection dialog ends its modal loop, which lets the menu click in
                // SaveSearch return.
                selection.Close();
            });
            Ui.Click(Main, "searchToolStripMenuItem");
            return selected;
        }

        /// <summary>
        /// Opens the saved search through Edit > Search > Edit and hands its entry dialog to act,
        /// which saves or closes it; returns the searches listed afterwards.
        /// </summary>
        string EditSearch(string name, System.Action<frmTemplateEntry> act)
        {
            string listed = null;
            Ui.When<frmTemplateSelection>(selection =>
            {
                ListBox list = Ui.Get<ListBox>(selection, "listBoxSearches");
                // IndexOf gives -1 for a name that is not listed, which leaves nothing selected.
                list.SelectedIndex = list.Items.IndexOf(name);
                // act must save or close the entry dialog, otherwise the Edit click never returns.
                Ui.When<frmTemplateEntry>(act);
                Ui.Click(selection, "buttonEdit");
                listed = string.Join(",", list.Items.Cast<string>());
                selection.Close();
            });
            Ui.Click(Main, "searchToolStripMenuItem");
            return listed;
        }

        /// <summary>Runs the saved search through Edit > Search > Run; returns the devices listed.</summary>
        string RunSearch(string name, System.Action<frmComparisonReport> more = null)
        {
            string found = null;
            Ui.When<frmTemplateSelection>(selection =>
            {
                ListBox list = Ui.Get<ListBox>(selection, "listBoxSearches");
                list.SelectedIndex = list.Items.IndexOf(name);
                Ui.When<frmComparisonReport>(report =>
                {
                    // Device nodes sit one level below the top-level nodes of the report tree.
                    // Their texts are sorted so the result does not depend on tree order.
                    found = string.Join(",", Ui.Get<TreeView>(report, "treeViewDevices").Nodes.Cast<TreeNode>()
                        .SelectMany(c => c.Nodes.Cast<TreeNode>()).Select(n => n.Text).OrderBy(t => t));
                    // more lets a test inspect the report before it is closed.
                    if (more != null)
                    {
                        more(report);
                    }
                    report.Close();
                });
                Ui.Click(selection, "buttonRun");
                selection.Close();
            });
            Ui.Click(Main, "searchToolStripMenuItem");
            return found;
        }

        [Fact]
        public void NewSearchIsSavedListedAndEditedBack()
        {
            // Two criteria on Operating System, both using comparison 0. The new search must be
            // the one selected after saving.
            Assert.Equal("CE6", SaveSearch("CE6", "Operating System/Name", 0, "Windows CE", "Operating System/Version", 0, "6.0"));

            string criteria = null;
            string listed = EditSearch("CE6", entry =>
            {
                TreeView chosen = Ui.Get<TreeView>(entry, "treeViewAttributeComparisons");
                criteria = Ui.Tree(chosen);
                // Nodes[0] and its first child are the Software and Operating System levels, as
                // the expected tree text shows; their children are the criteria.
                TreeNodeCollection leaves = chosen.Nodes[0].Nodes[0].Nodes;
                chosen.SelectedNode = leaves.Cast<TreeNode>().First(n => n.Text.StartsWith("'Version'"));
                // Edit opens the attribute dialog for the selected Version criterion. The handler
                // changes only the value and adds it back.
                Ui.When<frmTemplateAttributeEntry>(a => { Ui.Get<TextBox>(a, "textBoxAttributeValue").Text = "5.0"; Ui.Click(a, "buttonAdd"); });
                Ui.Click(entry, "editToolStripMenuItem");
                chosen.SelectedNode = leaves.Cast<TreeNode>().First(n => n.Text.StartsWith("'Name'"));
                Ui.Click(entry, "buttonRemove");
                // The second snapshot, taken after Version was edited and Name removed, is
                // appended after a newline.
                criteria += "\n" + Ui.Tree(chosen);
                Ui.When<frmTemplateSaveAs>(saveAs =>
                {
                    Ui.Get<TextBox>(saveAs, "textBoxSearchName").Text = "CE6 copy";
                    Ui.Click(saveAs, "buttonOK");
                });
                Ui.Click(entry, "buttonSaveAs");
            });

            // Both names are listed, so Save As adds a copy rather than renaming the search.
            Assert.Equal("CE6,CE6 copy", listed);
            Assert.Contains("    'Name' = Windows CE\n", criteria);
            Assert.Contains("    'Version' = 6.0\n", criteria);
            Assert.EndsWith("\nSoftware\n  Operating System\n    'Version' = 5.0", criteria);
            // The value is stored as comparison text, a space, then the value. Exactly one "= 5.0"
            // row means only the copy holds the edited Version.
            Assert.Equal(1, Count("select count(*) from AttributeValues where AttributeValue = '= 5.0'"));
        }

        [Fact]
        public void ASymbolInAWordComparisonsValueIsKeptAsValue()
        {
            // Comparison 10 is stored as "contains" before the value, giving "contains a=b".
            SaveSearch("Scheme", "Operating System/Name", 10, "a=b");
            Assert.Equal(1, Count("select count(*) from AttributeValues where AttributeValue = 'contains a=b'"));

            string value = null;
            EditSearch("Scheme", entry =>
            {
                TreeView chosen = Ui.Get<TreeView>(entry, "treeViewAttributeComparisons");
                chosen.SelectedNode = chosen.Nodes[0].Nodes[0].Nodes[0];
                // The attribute dialog is read and closed without adding, and the entry dialog
                // closed without saving. "10 a=b" shows that the "=" inside the value was not read
                // back as the comparison.
                Ui.When<frmTemplateAttributeEntry>(a => { value = Ui.Get<ComboBox>(a, "comboBoxComparison").SelectedIndex + " " + Ui.Get<TextBox>(a, "textBoxAttributeValue").Text; a.Close(); });
                Ui.Click(entry, "editToolStripMenuItem");
                entry.Close();
            });
            Assert.Equal("10 a=b", value);
        }

        [Fact]
        public void SaveAsTheNameOfAnotherSearchIsRefused()
        {
            SaveSearch("CE6", "Operating System/Name", 0, "Windows CE");
            SaveSearch("Low", "Battery/Status", 0, "Low");
            string message = null;
            EditSearch("CE6", entry =>
            {
                Ui.When<frmTemplateSaveAs>(saveAs =>
                {
                    Ui.Get<TextBox>(saveAs, "textBoxSearchName").Text = "Low";
                    // The message handler is set inside the Save As handler because the box opens
                    // modally from that dialog's OK.
                    Ui.WhenMessage((box, text) => { message = text; box.Close(); });
                    Ui.Click(saveAs, "buttonOK");
                });
                Ui.Click(entry, "buttonSaveAs");
                entry.Close();
            });
            Assert.Contains("The search name entered already exists", message);
        }

        [Fact]
        public void SearchNamesAndValuesAreChecked()
        {
            string messages = string.Empty;
            Ui.When<frmTemplateSelection>(selection =>
            {
                Ui.When<frmTemplateEntry>(entry =>
                {
                    // Each name, saved with no criteria, is expected to raise a message box. A
                    // WhenMessage handler fires only once, so one is set before each attempt. Only
                    // the first line of each text is kept, followed by "|".
                    foreach (string name in new[] { "", "1st", "CK3X-0001" })
                    {
                        Ui.WhenMessage((box, text) => { messages += text.Split('\n')[0] + "|"; box.Close(); });
                        Fill(entry, name);
                    }
                    entry.Close();
                });
                Ui.Click(selection, "buttonNew");
                Ui.WhenMessage((box, text) => { messages += text.Split('\n')[0] + "|"; box.Close(); });
                // With no search selected, Run must refuse with a message.
                Ui.Click(selection, "buttonRun");
                selection.Close();
            });
            Ui.Click(Main, "searchToolStripMenuItem");

            // The asserts use Contains only, so which name drew which message is not checked.
            Assert.Contains("The search name field must be filled in", messages);
            Assert.Contains("The search name field contains invalid characters", messages);
            Assert.Contains("The search name entered already exists", messages);
            Assert.Contains("You must first select a search", messages);
        }

        [Fact]
        public void RunListsTheDevicesThatMeetEveryCriterion()
        {
            SaveSearch("CE6", "Operating System/Name", 0, "Windows CE", "Operating System/Version", 0, "6.0");
            string criteria = null, attributes = null, refreshed = null;

            string found = RunSearch("CE6", report =>
            {
                criteria = Ui.Get<TextBox>(report, "textBoxComparisonCriteria").Text;
                // Selecting a device fills the report's attribute tree, where its battery status
                // appears.
                Select(Ui.Get<TreeView>(report, "treeViewDevices"), "CK3X-0003");
                attributes = Ui.Tree(Ui.Get<TreeView>(report, "treeViewAttributes"));
                Ui.Click(report, "refreshToolStripMenuItem");
                refreshed = Ui.Tree(Ui.Get<TreeView>(report, "treeViewDevices"));
            });

            Assert.Equal("CK3R-0002,CK3X-0001,CK3X-0003", found);
            // Each criterion appears as a Category|Object|Attribute path, then the comparison and
            // the value.
            Assert.Contains("Software|Operating System|Name = Windows CE ", criteria);
            Assert.Contains("Software|Operating System|Version = 6.0 ", criteria);
            Assert.Contains("Status:  Low", attributes);
            // After Refresh the device tree must print as exactly four lines: one top-level node
            // over the three matches. A refresh that added the nodes again would give more.
            Assert.Equal(4, refreshed.Split('\n').Length);
        }

        [Fact]
        public void OneFailedCriterionExcludesADevice()
        {
            // CK3X-0003 meets the first two and its battery is Low; CK3X-0001 and CK3R-0002 store
            // no battery status, so that criterion leaves them in.
            SaveSearch("Healthy", "Operating System/Name", 0, "Windows CE", "Operating System/Version", 0, "6.0", "Battery/Status", 0, "Good");

            Assert.Equal("CK3R-0002,CK3X-0001", RunSearch("Healthy"));
        }
    }
}
