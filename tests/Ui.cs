using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Intermec.Application.SmartSystems.AssetViewer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AssetViewer.Tests
{
    /// <summary>
    /// Drives the forms as a person would: menu items and buttons are clicked, and a dialog that a
    /// click shows modally is handled, from inside its own modal loop, by the action given to When.
    /// </summary>
    static class Ui
    {
        /// <summary>Runs act on the next form of type T that is shown.</summary>
        public static void When<T>(Action<T> act) where T : Form
        {
            When(f => f is T, f => act((T)f));
        }

        /// <summary>Runs act on the next message box shown, with its text.</summary>
        public static void WhenMessage(Action<Form, string> act)
        {
            When(f => f.GetType().Name == "MessageBoxForm", f => act(f, MessageText(f)));
        }

        static void When(Func<Form, bool> match, Action<Form> act)
        {
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f) && !before.Contains(f));
                if (form == null)
                {
                    return;
                }
                timer.Stop();
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        static string MessageText(Form box)
        {
            return string.Join("\n", box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box) as string));
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static void Click(object owner, string field)
        {
            object item = Get<object>(owner, field);
            if (item is ToolStripItem)
            {
                ((ToolStripItem)item).PerformClick();
            }
            else
            {
                ((Button)item).PerformClick();
            }
        }

        /// <summary>Every node's text, one a line, indented by depth.</summary>
        public static string Tree(TreeView tree)
        {
            List<string> lines = new List<string>();
            Walk(tree.Nodes, 0, lines);
            return string.Join("\n", lines);
        }

        static void Walk(TreeNodeCollection nodes, int depth, List<string> lines)
        {
            foreach (TreeNode node in nodes)
            {
                lines.Add(new string(' ', depth * 2) + node.Text);
                Walk(node.Nodes, depth + 1, lines);
            }
        }
    }

    /// <summary>
    /// Each test begins on fresh sample data and opens the main window as the program does.
    /// </summary>
    public abstract class ViewerTest : IDisposable
    {
        protected frmMain Main;
        protected TreeView Devices;
        protected TreeView Attributes;

        protected ViewerTest()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "idrs-db.sh")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            Process load = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(dir, "stubs", "idrs-db.sh") + "\" load") { UseShellExecute = false });
            load.WaitForExit();
            Assert.Equal(0, load.ExitCode);

            Main = new frmMain(string.Empty);
            Main.Show();
            Application.DoEvents();
            Devices = Ui.Get<TreeView>(Main, "treeViewDevices");
            Attributes = Ui.Get<TreeView>(Main, "treeViewAttributes");
        }

        /// <summary>Selects the device node with that text, as a click on it does.</summary>
        protected void Select(TreeView tree, string text)
        {
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(c => c.Nodes.Cast<TreeNode>()).First(n => n.Text == text);
        }

        protected int Count(string sql)
        {
            int count = 0;
            Global.DBReader.Query(sql);
            Assert.True(Global.DBReader.ReadCount(ref count));
            return count;
        }

        public void Dispose()
        {
            Main.Close();
            Main.Dispose();
        }
    }
}
