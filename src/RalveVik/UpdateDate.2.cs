using System.Windows.Media.Animation;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace RalveVik
{
    public class UpdateDate
    {
        
        public static double GetVersion(string path)
        {
            try
            {
                using (FileStream fs = new FileStream(path + "\\AutoUpdater.xml", FileMode.Open))
                {
                    XmlTextReader reader = new XmlTextReader(fs);
                    reader.XmlResolver = null;
                    XmlDocument xmldoc = new XmlDocument();
                    xmldoc.XmlResolver = null;
                    xmldoc.Load(reader);
                    string version = xmldoc.SelectSingleNode("item/version").InnerText;
                    return double.Parse(version);
                }
            }
            catch
            {
                return 0;
            }
        }
    }
}
