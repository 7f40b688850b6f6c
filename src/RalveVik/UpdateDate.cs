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
            double a=0.0;
            string aa = Dir + @"\AutoUpdater.xml";
            if (!File.Exists(aa))
            {
                return a;
            }
            else
            {
                FileStream xmlFile = new FileStream(aa, System.IO.FileMode.Open);
                XmlTextReader xmlData = new XmlTextReader(xmlFile);
                // Null resolver stops the reader from fetching external entities or DTDs.
                xmlData.XmlResolver = null;
                try
                {
                    while (xmlData.Read())
                    {
                        if (xmlData.Name == "Version")
                        {
                            a = Convert.ToDouble(xmlData.GetAttribute("Num"), CultureInfo.InvariantCulture);
                            break;
                        }
                    }
                }
                catch
                {
                    a = 0.0;
                }
                xmlData.Close();
                xmlFile.Close();
                return a;
            }
        }
    }
}
