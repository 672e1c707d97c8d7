using System;
using System.Windows.Forms;

namespace Intermec.Application.SmartSystems.AssetViewer
{
    static class Program
    {
        /// <summary>
        /// The first argument, when given, is the UniqueID filter that frmMain hands to frmDelete.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            System.Windows.Forms.Application.Run(new frmMain(args.Length > 0 ? args[0] : string.Empty));
        }
    }
}
