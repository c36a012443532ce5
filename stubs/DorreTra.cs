// Stand-in for the application that SoltaLia updates (DorreTra.exe, DorreTraLaptopOrder.exe):
// it only shows that it was started, on its output and in started.txt in its working folder.
// Built with -define:UPDATED, it is the version that an update archive carries.
using System;
using System.IO;

static class DorreTra
{
#if UPDATED
    const string Version = "updated";
#else
    const string Version = "installed";
#endif

    static void Main()
    {
        string line = Path.GetFileName(Environment.GetCommandLineArgs()[0]) + " (" + Version + ") started " + DateTime.Now;
        Console.WriteLine(line);
        File.AppendAllText("started.txt", line + Environment.NewLine);
    }
}
