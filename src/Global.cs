using System.Windows.Forms;


namespace Intermec.Application.SmartSystems.AssetViewer
{
    class Global
    {
        /// <summary>
        /// This matches the literal 'Template' excluded in FindDevicesThatQualify's SQL. Changing
        /// the name here does not update that query.
        /// </summary>
        public const string TemplateDeviceName = "Template";

        static AssetReader dbReader;
        public static AssetReader DBReader
        {
            get { return dbReader; }
            set { dbReader = value; }
        }
       
        static System.Data.DataTable dbDeviceTable;
        /// <summary>
        /// The device table is shared by all forms. frmComparisonReport relies on it having
        /// DeviceId, GuiDisplay, UniqueIdentifier and ImageIndex columns.
        /// </summary>
        public static System.Data.DataTable DbDeviceTable
        {
            get { return dbDeviceTable; }
            set { dbDeviceTable = value; }
        }

        static ImageList imageList;
        public static ImageList DisplayImageList
        {
            get { return imageList; }
            set { imageList = value; }
        }
    }
}
