// Stand-in for WinRAR.exe, which can't be had here: it takes the two command lines that
// SoltaLia's CheckForExtractFile builds and has Debian's bsdtar unpack the archive into the folder.
//   e "<archive>" "<folder>" -r -ep1 -inul -y -o+  extracts the files without their stored folders
//   x -inul -y -o+ -ep1 "<archive>" "<folder>"     extracts them with their folders
// Without -o+ or -y, WinRAR asks before it overwrites a file, and hidden, no one answers:
// the stand-in then leaves the files that are already there as they are (bsdtar -k).
using System;
using System.Collections.Generic;
using System.Diagnostics;

static class WinRAR
{
    static int Main(string[] args)
    {
        List<string> paths = new List<string>();
        for (int i = 1; i < args.Length; i++)
            if (!args[i].StartsWith("-"))
                paths.Add(args[i].Replace('\\', '/'));

        string options = args[0] == "e" ? " -s \"|.*/||\"" : "";
        if (Array.IndexOf(args, "-o+") < 0 && Array.IndexOf(args, "-y") < 0)
            options += " -k";
        Process tar = Process.Start(new ProcessStartInfo("bsdtar",
            "-xf \"" + paths[0] + "\" -C \"" + paths[1] + "\"" + options) { UseShellExecute = false });
        tar.WaitForExit();
        return tar.ExitCode;
    }
}
