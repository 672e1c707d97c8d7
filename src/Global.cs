/*
 * Holds application-wide state in static properties (the database reader, the device table and the
 * image list), which the comparison report form reads directly. It also offers LoadLiterals, which
 * walks an XML literals string and passes each element of one named section to a callback. Nothing
 * here fills the statics; they stay null until a caller assigns them.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;


namespace Intermec.Application.SmartSystems.AssetViewer
{
    class Global
    {
        /// <summary>
        /// Device name of template records; the comparison search in the report form leaves out
        /// devices with this same name, written as a literal in its SQL.
        /// </summary>
        public const string TemplateDeviceName = "Template";

        /// <summary>
        /// Shared reader that every query in the report form goes through: Query sends the SQL and
        /// ReadTable fills a DataTable with the result.
        /// </summary>
        static AssetReader dbReader;
        public static AssetReader DBReader
        {
            get { return dbReader; }
            set { dbReader = value; }
        }
       
        static System.Data.DataTable dbDeviceTable;
        public static System.Data.DataTable DbDeviceTable
        {
            get { return dbDeviceTable; }
            set { dbDeviceTable = value; }
        }

        /// <summary>
        /// Hands each element inside the first section of that name in the literals to
        /// processNode, as each form reads its own texts; other sections are not read.
        /// </summary>
        public static void LoadLiterals(string literals, string section, Action<XmlTextReader> processNode)
        {
            XmlTextReader xmlReader = new XmlTextReader(new StringReader(literals));
            // No resolver, so parsing fetches no external DTD or entity.
            xmlReader.XmlResolver = null;

            while (xmlReader.Read())
            {
                if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == section)
                {
                    while (xmlReader.Read())
                    {
                        switch (xmlReader.NodeType)
                        {
                            case XmlNodeType.Element:
                                processNode(xmlReader);
                                break;
                            case XmlNodeType.EndElement:
                                // Only the end tag of the section itself stops the read; end tags
                                // of child elements fall through. If the section never appears,
                                // the whole string is read and the callback is never called.
                                if (xmlReader.Name == section)
                                {
                                    return;
                                }
                                break;
                        }
                    }
                }
            }
        }

        static ImageList imageList;
        public static ImageList DisplayImageList
        {
            get { return imageList; }
            set { imageList = value; }
        }
    }
}
