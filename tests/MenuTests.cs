/*
 * Tests the main window's menu commands against freshly loaded sample data: preferences, about,
 * deleting history and exporting to XML. Each test registers the handling of a dialog through
 * Ui.When before the click that opens it, because the dialog runs modally and its handler must
 * already be waiting inside that loop. Results are checked in the registry, in captured console
 * output, in the database through Count and in the written file.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Intermec.Application.SmartSystems.AssetViewer;
using Microsoft.Win32;
using Xunit;

namespace AssetViewer.Tests
{
    public class MenuTests : ViewerTest
    {
        const string PreferenceKey = @"SOFTWARE\Intermec\SmartSystem\AssetDBServer";

        [Fact]
        public void PreferencesStoreAndSendTheAutoDeleteMonths()
        {
            // Removing the key (false means no error if it is absent) makes the dialog open on its
            // defaults, so the checkbox is expected to start unticked.
            Registry.LocalMachine.DeleteSubKeyTree(PreferenceKey, false);
            StringWriter sent = new StringWriter();
            TextWriter console = Console.Out;
            // Console output is captured because the notification sent to the asset database is
            // checked in the text written there; the finally block restores the real writer even
            // if a step throws.
            Console.SetOut(sent);
            // ticked starts true and shown starts at zero, so the asserts fail if either dialog
            // never appears and its handler never runs.
            bool ticked = true;
            decimal shown = 0;
            try
            {
                Ui.When<frmPreference>(p =>
                {
                    ticked = Ui.Get<CheckBox>(p, "ckbDelete").Checked;
                    Ui.Get<CheckBox>(p, "ckbDelete").Checked = true;
                    Ui.Get<NumericUpDown>(p, "nudMonth").Value = 3;
                    Ui.Click(p, "btnOK");
                });
                Ui.Click(Main, "preferencesToolStripMenuItem");
                Ui.When<frmPreference>(p =>
                {
                    // ticked becomes true if the box was ticked on first opening or is unticked on
                    // reopening, so Assert.False checks both.
                    ticked = ticked || !Ui.Get<CheckBox>(p, "ckbDelete").Checked;
                    shown = Ui.Get<NumericUpDown>(p, "nudMonth").Value;
                    Ui.Click(p, "btnCancel");
                });
                Ui.Click(Main, "preferencesToolStripMenuItem");
            }
            finally
            {
                Console.SetOut(console);
            }

            Assert.False(ticked);
            Assert.Equal(3m, shown);
            // The expected 3 is compared as a boxed int, so the setting must be stored as a number
            // and not as the string "3".
            Assert.Equal(3, Registry.LocalMachine.OpenSubKey(PreferenceKey).GetValue("AutoDeleteValue"));
            Assert.Contains("Notify SS_Asset_DB: <Subsystem Name=\"SS_ASSET_DB\"><Group Name=\"configMsg\"><Field Name=\"autoDeleteValue\">3</Field>", sent.ToString());
        }

        [Fact]
        public void MonthSpinnerWraps()
        {
            frmPreference preference = new frmPreference(null);
            NumericUpDown month = Ui.Get<NumericUpDown>(preference, "nudMonth");
            // From 12, one step up must give 1, and from 1, one step down must give 12, so the
            // months wrap in both directions.
            month.Value = 12;
            month.UpButton();
            Assert.Equal(1m, month.Value);
            month.DownButton();
            Assert.Equal(12m, month.Value);
            preference.Dispose();
        }

        [Fact]
        public void AboutShowsTheVersion()
        {
            string version = null;
            Ui.When<frmAbout>(about => { version = Ui.Get<Label>(about, "labelVersion").Text; Ui.Click(about, "buttonOK"); });
            Ui.Click(Main, "aboutToolStripMenuItem");
            Assert.Contains(typeof(frmMain).Assembly.GetName().Version.ToString(), version);
        }

        /// <summary>
        /// Sets the cut-off date in the delete dialog and presses the given button; the handler is
        /// registered before the menu click that opens the dialog modally.
        /// </summary>
        void DeleteHistory(frmMain main, DateTime before, string button)
        {
            Ui.When<frmDelete>(d => { Ui.Get<DateTimePicker>(d, "dateTimePickerBefore").Value = before; Ui.Click(d, button); });
            Ui.Click(main, "deleteToolStripMenuItem");
        }

        [Fact]
        public void DeleteRemovesTheOlderHistoryOnlyOnOK()
        {
            DeleteHistory(Main, new DateTime(2025, 7, 1), "buttonCancel");
            // Cancel leaves all six sample rows; OK must delete the four older than 1 July 2025
            // and keep the two from that date on.
            Assert.Equal(6, Count("select count(*) from AssetHistory"));
            DeleteHistory(Main, new DateTime(2025, 7, 1), "buttonOK");
            Assert.Equal(2, Count("select count(*) from AssetHistory where ServerTimeStamp >= '2025-07-01'"));
            Assert.Equal(2, Count("select count(*) from AssetHistory"));
        }

        [Fact]
        public void DeleteKeepsToTheFilter()
        {
            // "CK3X%" is a LIKE pattern; deleting from this second, filtered window may touch only
            // rows of matching devices.
            frmMain filtered = new frmMain("CK3X%");
            filtered.Show();
            DeleteHistory(filtered, new DateTime(2025, 7, 1), "buttonOK");
            filtered.Close();
            Assert.Equal(0, Count("select count(*) from AssetHistory where UniqueID like 'CK3X%' and ServerTimeStamp < '2025-07-01'"));
            // Four of six rows left means two were deleted, and the first assert shows that no
            // older CK3X row remains.
            Assert.Equal(4, Count("select count(*) from AssetHistory"));
        }

        [Fact]
        public void ExportWritesTheDevicesAndTheirAttributes()
        {
            string file = Path.Combine(Path.GetTempPath(), "assetviewer-export.xml");
            // Deleting the file first keeps one left by an earlier run from passing the asserts.
            File.Delete(file);
            Ui.When<Form>(dialog =>
            {
                // The save dialog is matched as any newly shown form; its file name box is found
                // by the default name "assets.xml" and replaced with the temp path before Save.
                dialog.Controls.OfType<ComboBox>().First(c => c.Text == "assets.xml").Text = file;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
            });
            Ui.Click(Main, "exportInformationToXMLFileToolStripMenuItem");
            string xml = File.ReadAllText(file);
            Assert.Contains("<AssetGroup GroupName=\"Printers\">", xml);
            Assert.Contains("<Asset AssetName=\"PM4i-Dock\">", xml);
            Assert.Contains("<Attribute3>Name:  Fingerprint</Attribute3>", xml);
        }
    }
}
