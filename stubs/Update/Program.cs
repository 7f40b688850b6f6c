// Stand-in for Update.exe, the updater that RalveVik starts when the update server offers a newer
// version. It downloads nothing: it takes the version file that RalveVik has just fetched
// (cookies\AutoUpdater.xml beside it) as the installed one, copying it over AutoUpdater.xml, then
// starts RalveVik.exe again, whose start-up check then finds nothing newer.
using System;
using System.Diagnostics;
using System.IO;

namespace Update
{
    static class Program
    {
        static void Main()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(dir, "cookies", "AutoUpdater.xml"), Path.Combine(dir, "AutoUpdater.xml"), true);
            Process.Start(Path.Combine(dir, "RalveVik.exe"));
        }
    }
}
