using System;
using System.Xml;
using System.IO;
using System.Globalization;
namespace RalveVik
{
    static class UpdateDate
    {
        /// <summary>
        /// Returns 0.0 when AutoUpdater.xml is missing, unreadable or has no Version element; otherwise
        /// the Num attribute of the first Version element, read with the invariant culture.
        /// </summary>
        public static double GetVersion(string Dir)
        {
            double version=0.0;
            string file = Dir + @"\AutoUpdater.xml";
            if (!File.Exists(file))
            {
                return version;
            }
            else
            {
                FileStream xmlFile = new FileStream(file, System.IO.FileMode.Open);
                XmlTextReader xmlData = new XmlTextReader(xmlFile);
                // Null resolver stops the reader from fetching external entities or DTDs.
                xmlData.XmlResolver = null;
                try
                {
                    while (xmlData.Read())
                    {
                        if (xmlData.Name == "Version")
                        {
                            version = Convert.ToDouble(xmlData.GetAttribute("Num"), CultureInfo.InvariantCulture);
                            break;
                        }
                    }
                }
                catch
                {
                    version = 0.0;
                }
                xmlData.Close();
                xmlFile.Close();
                return version;
            }
        }
    }
}
