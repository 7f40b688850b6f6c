using System;
using System.Xml;
using System.IO;
namespace RalveVik
{
    static class UpdateDate
    {
        /// <summary>
        /// Returns 0.0 when AutoUpdater.xml is missing or has no Version element; otherwise the Num
        /// attribute of the first Version element.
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
                while (xmlData.Read())
                {
                    if (xmlData.Name == "Version")
                    {
                        // Parsed with the current culture, so a comma-decimal locale reads "1.5"
                        // differently.
                        a = Convert.ToDouble(xmlData.GetAttribute("Num"));
                        break;
                    }
                }
                xmlData.Close();
                xmlFile.Close();
                return a;
            }
        }
    }
}
