/*
 * Drives the main window and its dialogs through the Main form, the Devices and Attributes trees
 * and the Ui and Select helpers that ViewerTest provides, and checks the text those controls end
 * up showing. Dialogs opened by a click are handled in callbacks set up beforehand with Ui.When or
 * Ui.WhenMessage; each callback copies what it needs into local variables and closes its dialog,
 * and the assertions run on those variables after the click returns. Tests that change the icon
 * info file or write a literals file put it back in a finally block.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Intermec.Application.SmartSystems.AssetViewer;
using Xunit;

namespace AssetViewer.Tests
{
    public class MainWindowTests : ViewerTest
    {
        [Fact]
        public void StartListsDevicesUnderCategoriesWithIcons()
        {
            // The top-level nodes are the categories, compared in the order the tree holds them.
            Assert.Equal(new[] { "Access Points", "Handheld Computers", "Other Devices", "Printers" },
                Devices.Nodes.Cast<TreeNode>().Select(n => n.Text));
            TreeNode printers = Devices.Nodes[3];
            Assert.Contains("CK3-Receiving", Devices.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
            // The name-and-image lines are sorted before they are joined, so the check does not
            // depend on the order of devices within the category.
            Assert.Equal("PB50-0007 5,PB50-Office 5,PM4i-Dock 6", string.Join(",", printers.Nodes.Cast<TreeNode>().Select(n => n.Text + " " + n.ImageIndex).OrderBy(t => t)));
            Assert.Equal(1, Devices.Nodes[2].Nodes[0].ImageIndex);
            Assert.Equal(9, Devices.ImageList.Images.Count);
        }

        [Fact]
        public void CategoriesComeFromTheClosestSsInfoEntry()
        {
            // The path is relative to the test's working directory; the file is changed in place,
            // so the finally block must restore it.
            string info = Path.Combine("..", "..", "Icons", "ss_info.xml");
            string original = File.ReadAllText(info);
            string wildcard = "<component type=\"*\" family=\"*\" model=\"*\" guicategory=\"Other Devices\" iconoff=\"other.ico\" />";
            try
            {
                // The full wildcard read after the printers' type and family entries.
                File.WriteAllText(info, original.Replace(wildcard, "").Replace("</ss_info>", wildcard + "</ss_info>"));
                // The refresh rebuilds the tree from the changed file.
                Ui.Click(Main, "refreshToolStripMenuItem");
                // All three printers stay under Printers, so their own entries still win over the
                // wildcard, which now comes after them.
                Assert.Equal(3, Devices.Nodes.Cast<TreeNode>().Single(n => n.Text == "Printers").Nodes.Count);

                // No entry for the scanner: it is listed under a nameless category.
                File.WriteAllText(info, original.Replace(wildcard, ""));
                Ui.Click(Main, "refreshToolStripMenuItem");
                // Ui.Tree writes one line per node, indented two spaces per level; the nameless
                // category comes first as an empty line, then its one device, and only then the
                // first named category.
                Assert.Equal("\n  SR61-Dock\nAccess Points", string.Join("\n", Ui.Tree(Devices).Split('\n').Take(3)));
            }
            finally
            {
                // Restores the original text even when an assertion fails.
                File.WriteAllText(info, original);
            }
        }

        [Fact]
        public void SelectingADeviceShowsItsAttributesUnderTheirObjects()
        {
            Select(Devices, "CK3-Inventory");
            // Only the total is fixed; the first number can be any digits.
            Assert.Matches(@"^\d+ of 12 Devices\.$", Ui.Get<ToolStripStatusLabel>(Main, "toolStripStatusLabelRecords").Text);
            string tree = Ui.Tree(Attributes);
            // A value line sits four spaces deep, under its group, which in turn sits under its
            // object name.
            Assert.StartsWith("Hardware\n  Battery\n", tree);
            Assert.Contains("\n    Status:  Low", tree);
            Assert.Contains("\nSoftware\n  Operating System\n", tree);
            Assert.Contains("\n    Version:  6.0", tree);

            // Selecting a second device replaces the attribute tree with that device's values.
            Select(Devices, "CK3-Shipping");
            Assert.Contains("Status:  Good", Ui.Tree(Attributes));
            Assert.Contains("SSID:  INTERMEC", Ui.Tree(Attributes));
        }

        [Fact]
        public void RefreshReloadsTheList()
        {
            // Renames a device directly through Global.DBReader; the assertion on Execute shows
            // the update ran.
            Global.DBReader.Query("update Devices set DeviceName = @name where UniqueIdentifier = @id");
            Global.DBReader.AddParameter("@name", "CK3-Renamed");
            Global.DBReader.AddParameter("@id", "CK3X-0001");
            Assert.True(Global.DBReader.Execute());

            Ui.Click(Main, "refreshToolStripMenuItem");

            // Index 1 is the second category in the order checked by the first test.
            Assert.Contains("CK3-Renamed", Devices.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
        }

        [Fact]
        public void AssetHistoryListsMessagesOldestFirstAndOpensOneAsATree()
        {
            Select(Devices, "CK3-Shipping");
            string stamps = null, detail = null, columns = null;
            Ui.When<frmAssetHistory>(history =>
            {
                DataGridView grid = Ui.Get<DataGridView>(history, "dataGridViewHistoryDetails");
                columns = string.Join(",", grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText));
                // The cells hold DateTime values; only the year and month are compared, and the
                // expected list is in ascending order.
                stamps = string.Join(",", grid.Rows.Cast<DataGridViewRow>().Select(r => ((System.DateTime)r.Cells["ServerTimeStamp"].Value).ToString("yyyy-MM")));
                Ui.When<frmAssetHistoryDetail>(d => { detail = Ui.Tree(Ui.Get<TreeView>(d, "treeViewHistoryDetails")); d.Close(); });
                // The private double-click handler is called through reflection with column 3, row
                // 0 and a two-click left button, which stands for a double-click on the first row.
                typeof(frmAssetHistory).GetMethod("dataGridViewHistoryDetails_CellMouseDoubleClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(history, new object[] { grid, new DataGridViewCellMouseEventArgs(3, 0, 0, 0, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)) });
                Ui.Click(history, "buttonOK");
            });
            Ui.Click(Main, "assetHistoryToolStripMenuItem");

            Assert.Equal("Server Time Stamp,Asset Message", columns);
            Assert.Equal("2025-01,2025-06,2026-03", stamps);
            // The detail tree nests the subsystem, group and field names, each one level deeper
            // than the last.
            Assert.StartsWith("Subsystem Name SS_ASSET\n  Group Name Battery\n    Field Name Level", detail);
        }

        [Fact]
        public void AssetHistoryOnACategoryShowsItsError()
        {
            // Nodes[0] is a category rather than a device, so the report has no device to use.
            Devices.SelectedNode = Devices.Nodes[0];
            string message = null;
            Ui.WhenMessage((box, text) => { message = text; box.Close(); });
            Ui.Click(Main, "assetHistoryToolStripMenuItem");
            Assert.Contains("You must first select the device", message);

            // Nothing selected, as after a right-click on empty space: the reports open nothing.
            Devices.SelectedNode = null;
            message = null;
            Ui.WhenMessage((box, text) => { message = text; box.Close(); });
            Ui.Click(Main, "assetHistoryToolStripMenuItem");
            Assert.Contains("You must first select the device", message);
            // No callback is set up before these two clicks, and there is no assertion after them.
            Ui.Click(Main, "attachedDevicesToolStripMenuItem");
            Ui.Click(Main, "deviceAttachedToToolStripMenuItem");
        }

        [Fact]
        public void AttachedDevicesReportsListTheAttachedDevicesAndTheirAttributes()
        {
            string attached = null, attributes = null;
            Ui.When<frmComparisonReport>(report =>
            {
                TreeView devices = Ui.Get<TreeView>(report, "treeViewDevices");
                attached = Ui.Tree(devices);
                Select(devices, "PM4i-0008");
                attributes = Ui.Tree(Ui.Get<TreeView>(report, "treeViewAttributes"));
                report.Close();
            });
            Select(Devices, "CK3-Shipping");
            Ui.Click(Main, "attachedDevicesToolStripMenuItem");
            // The attached devices are grouped under their categories in the same way as the main
            // tree.
            Assert.Equal("Access Points\n  WA21-0010\nPrinters\n  PM4i-0008", attached);
            Assert.Contains("Name:  Fingerprint", attributes);

            Ui.When<frmComparisonReport>(report => { attached = Ui.Tree(Ui.Get<TreeView>(report, "treeViewDevices")); report.Close(); });
            Select(Devices, "PM4i-Dock");
            Ui.Click(Main, "deviceAttachedToToolStripMenuItem");
            // The lines are sorted before the comparison, so the order of the two devices within
            // their category does not matter.
            Assert.Equal(new[] { "  CK3X-0001", "  CN50A-0004", "Handheld Computers" }, attached.Split('\n').OrderBy(l => l));
        }

        [Fact]
        public void LiteralsReplaceTheTexts()
        {
            // Some texts follow each other with no whitespace between them.
            File.WriteAllText("literals.xml", "<Literals>\n<frmMain>\n<Title>Geräte</Title><Menu_File>Datei</Menu_File>\n</frmMain>\n<frmAssetHistory>\n<Title>Verlauf</Title><ButtonText_OK>Gut</ButtonText_OK>\n</frmAssetHistory>\n"
                + "<frmPreference><Title>Einstellungen</Title><ButtonText_OK>Gut</ButtonText_OK></frmPreference><frmTemplateAttributeEntry><Title>Kriterium</Title><Button_Add>Neu</Button_Add></frmTemplateAttributeEntry></Literals>");
            try
            {
                // The form is created after the file is written, so its caption and menu text are
                // expected to come from that file.
                frmMain main = new frmMain(string.Empty);
                main.Show();
                Assert.Equal("Geräte", main.Text);
                Assert.Equal("Datei", Ui.Get<ToolStripMenuItem>(main, "fileToolStripMenuItem").Text);
                string title = null;
                Ui.When<frmAssetHistory>(h => { title = h.Text + "|" + Ui.Get<Button>(h, "buttonOK").Text; h.Close(); });
                Select(Ui.Get<TreeView>(main, "treeViewDevices"), "CK3-Shipping");
                Ui.Click(main, "assetHistoryToolStripMenuItem");
                Assert.Equal("Verlauf|Gut", title);

                Ui.When<frmPreference>(p => { title = p.Text + "|" + Ui.Get<Button>(p, "btnOK").Text; p.Close(); });
                Ui.Click(main, "preferencesToolStripMenuItem");
                Assert.Equal("Einstellungen|Gut", title);

                Ui.When<frmTemplateSelection>(selection =>
                {
                    Ui.When<frmTemplateEntry>(entry =>
                    {
                        // Follows the first child at each level down to a leaf, which is then
                        // selected before Add.
                        TreeNode leaf = Ui.Get<TreeView>(entry, "treeViewAttributes").Nodes[0];
                        while (leaf.Nodes.Count > 0)
                        {
                            leaf = leaf.Nodes[0];
                        }
                        leaf.TreeView.SelectedNode = leaf;
                        // The callbacks nest in the order the dialogs open: selection, then entry,
                        // then attribute entry, and each one closes its own dialog.
                        Ui.When<frmTemplateAttributeEntry>(a => { title = a.Text + "|" + Ui.Get<Button>(a, "buttonAdd").Text; a.Close(); });
                        Ui.Click(entry, "buttonAdd");
                        entry.Close();
                    });
                    Ui.Click(selection, "buttonNew");
                    selection.Close();
                });
                Ui.Click(main, "searchToolStripMenuItem");
                // Shows that the literals reach a form opened two dialogs deep.
                Assert.Equal("Kriterium|Neu", title);
                main.Close();
            }
            finally
            {
                // The file is removed even when an assertion fails, so later tests do not find it.
                File.Delete("literals.xml");
            }
        }

        [Fact]
        public void ExitClosesTheProgram()
        {
            Ui.Click(Main, "exitToolStripMenuItem");
            // Exit has to dispose the form, not just hide it.
            Assert.True(Main.IsDisposed);
        }
    }
}
