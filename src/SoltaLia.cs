/*
 * Downloads an update file named on the command line, backs up the application executable it
 * targets, extracts the download over the application folder with WinRAR and then starts that
 * executable again. All of this runs inside the form's Load handler: an internet check, then
 * DownloadFile, then CopyRenameFile, then CheckForExtractFile, then RestartApplication. Each step
 * runs only if the one before it succeeded. Failures are reported through a tray balloon or a
 * message box, and the application exits when the handler ends.
 */
using System.Net;
using System.Windows.Forms;
using System.IO;
using System;
using System.Threading;
using System.Diagnostics;
using System.Configuration;

namespace ProjectSoltaLia
{
    public partial class SoltaLia : Form
    {
        /// <summary>
        /// Holds the second command-line argument: the file name that is appended to the FTP URL
        /// and also used as the local file name.
        /// </summary>
        string mFileName;
        /// <summary>
        /// Despite its name, this is set to the application startup folder, so downloads land next
        /// to the executables they replace.
        /// </summary>
        string mTempDirPath;

        /// <summary>
        /// These appSettings values are read once, when the form is constructed; a missing key
        /// leaves the field null.
        /// </summary>
        string mFtpUrl = ConfigurationManager.AppSettings["FtpUrl"];//update your web
        string mUserName = ConfigurationManager.AppSettings["UserName"];//update your web
        string mPassword = ConfigurationManager.AppSettings["Password"];//update your web


        public SoltaLia()
        {
            InitializeComponent();
        }

        //ToCheck Internet is available or not
        public bool CheckForInternetConnection()
        {
            // Success means only that a stream could be opened to the configured check URL; any
            // exception, including a missing setting, returns false.
            try
            {
                using (var client = new WebClient())
                using (var stream = client.OpenRead(ConfigurationManager.AppSettings["InternetCheckUrl"]))
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }

        private void SoltaLia_Load(object sender, EventArgs e)
        {
           // DoEvents lets the wait label paint before the blocking download work starts on the UI
           // thread.
           WindowState = FormWindowState.Normal;
           Application.DoEvents();

           // Index 0 is the program path, so the file to fetch is at index 1 and only that
           // argument is used.
           string[] arrFileNameFromCmdLine = Environment.GetCommandLineArgs();

           mTempDirPath = Application.StartupPath;

           if (CheckForInternetConnection() == false)
           {
               ShowNotify("Please Check Internet Connection !! ");
               this.Close();
               return;
           }

           try
           {
               
               if (arrFileNameFromCmdLine.Length > 1)
               {
                 mFileName = arrFileNameFromCmdLine[1];

                bool flgIsDownloadReady = DownloadFile(mFtpUrl, mFileName, mUserName, mPassword, mTempDirPath);

                 if (flgIsDownloadReady == true)
                 {
                       string sourcePath = mTempDirPath + @"\" + mFileName;
                       string sourceFileName = Path.GetFileNameWithoutExtension(sourcePath);
                       string FileNameFromAppPath = string.Empty;

                       // The archive's base name picks the executable to back up and restart; for
                       // example, "DorreTraLaptopOrder.zip" targets DorreTraLaptopOrder.exe, while
                       // any other name such as "Update.rar" targets DorreTra.exe.
                       if (sourceFileName == "DorreTraLaptopOrder")
                       {
                           sourcePath = mTempDirPath + @"\" + "DorreTraLaptopOrder.exe";
                           FileNameFromAppPath = "DorreTraLaptopOrder";
                       }
                       else
                       {
                           sourcePath = mTempDirPath + @"\" + "DorreTra.exe";
                           FileNameFromAppPath = "DorreTra";
                       }

                     bool flgIsFileCopied =  CopyRenameFile(sourcePath);

                         if (flgIsFileCopied == true)
                         {
                             string message;
                             // sourcePath was overwritten with the executable path above, so it is
                             // pointed back at the downloaded archive for extraction.
                             sourcePath = mTempDirPath + @"\" + mFileName;
                             message = CheckForExtractFile(sourcePath);

                             MessageBox.Show(message, "DorreTra", MessageBoxButtons.OK);
                             RestartApplication(mTempDirPath + @"\" + FileNameFromAppPath + ".exe");
                         }
                 }

               }
               else
               {
                   ShowNotify("Nothing to Download ");
               }
           }
           catch (Exception error)
           {
               ShowNotify(error.Message);
           }
           
            // Reached on every path except the failed internet check, which closes the form and
            // returns early.
            Application.Exit();

        }

        //visible the notification icon
        public void ShowNotify(string Msg)
        {
            // The 5-second sleep blocks the UI thread so the balloon stays up before the caller
            // closes or exits; the 10000 ms timeout is only a request to the shell.
            WindowState = FormWindowState.Minimized;

            notifyIconDwd.Visible = true;
            notifyIconDwd.BalloonTipTitle = "SoltaLia";
            notifyIconDwd.BalloonTipText = Msg;
            notifyIconDwd.ShowBalloonTip(10000);
            System.Threading.Thread.Sleep(5000);
        }

        //to restarting application after updation
        private void RestartApplication(string FilePath)
        {
            // If the path does not exist, nothing is started and no error is reported.
            if (System.IO.File.Exists(FilePath))
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.FileName = FilePath;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                p.StartInfo.WorkingDirectory = Path.GetDirectoryName(FilePath);
                p.Start();
            }
        }

       

        //To Download a File from Ftp
        public bool DownloadFile(string FtpUrl, string FileNameToDownload, string userName, string password, string tempDirPath)
        {
            // Only the file name is appended to both the FTP URL and the local folder, with "/" as
            // the separator in each.
            string localFileName = tempDirPath + "/" + FileNameToDownload;

            string completeUrl = string.Format("{0}/{1}", FtpUrl, FileNameToDownload);

            try
            {
                 using (var client = new WebClient())
                 {
                     client.Credentials = new NetworkCredential(userName, password);
                     client.DownloadFile(completeUrl, localFileName);
                 }
                return true;
            }
            catch (Exception error)
            {
                MessageBox.Show("Bad Internet Connection. " + error.Message, "DorreTra", MessageBoxButtons.OK);
                return false;
            }
        }

        //To back up the existing executable before extraction
        public bool CopyRenameFile(string SourcePath)
        {
            // The backup gets the executable's name plus "_OV_" and a timestamp; for DorreTra.exe
            // the copy becomes DorreTra_OV_<dd-MMM-yyyy>_<HH-mm-ss>.exe, because Replace swaps
            // only the name part and keeps ".exe".
            string appDir = Application.StartupPath;

            string sourceFileName = Path.GetFileNameWithoutExtension(SourcePath);
            string sourceFileNameExt = Path.GetFileName(SourcePath);
            string destinationFilePath = appDir + @"\" + sourceFileNameExt;

            string destinationFileName = appDir + "\\" + sourceFileName + "_OV_" + DateTime.Now.ToString("dd-MMM-yyyy_HH-mm-ss");
            string deleteFilePath = appDir + @"\" + sourceFileName;

            string[] filearray;
            // The .exe list is taken before any copy, so the backup made in this call is not
            // considered for deletion.
            filearray = Directory.GetFiles(appDir, "*.exe", System.IO.SearchOption.TopDirectoryOnly);

            try
            {
                // If the target executable does not exist, nothing is backed up and the method
                // still returns true.
                if (File.Exists(destinationFilePath) == true)
                {
                    // Running instances of the target are killed so the file can be overwritten by
                    // the extraction that follows.
                    foreach (Process clsProcess in Process.GetProcessesByName(sourceFileName))
                    {
                        if (clsProcess.ProcessName == sourceFileName)
                        {
                            clsProcess.Kill();
                        }
                    }


                    foreach (string value in filearray)
                    {
                        // For a backup path that splits on '_' into [folder\DorreTra, OV, date,
                        // time.exe], part 0 plus ".exe" matches the live executable and part 2 is
                        // the date, so backups dated before today are deleted and today's are
                        // kept.
                        string[] strArry = value.Split('_');
                        if (strArry.Length > 2)
                        {
                            string date = strArry[2];
                           if ((strArry[0] + ".exe").Replace('/', '\\') == destinationFilePath.Replace('/', '\\') && Convert.ToDateTime(date) < Convert.ToDateTime(System.DateTime.Now.ToString("dd-MMM-yyyy")))
                                File.Delete(value);
                        }
                    }

                    System.IO.File.Copy(destinationFilePath, destinationFilePath.Replace(deleteFilePath, destinationFileName));
                }

                return true;
            }
            catch (Exception)
            {
                ShowNotify("Something went wrong.");
                return false;
            }
        }

        //All Zip File to Extract
        private string CheckForExtractFile(string FilePath)
        {
            // The extension check is case-sensitive apart from the all-lowercase and all-uppercase
            // forms listed.
            string strFileFormat = Path.GetExtension(FilePath);

            string command;
            string WinRarPath = Application.StartupPath + @"\WinRAR.exe";
            try
            {
                if (System.IO.File.Exists(FilePath))
                {
                    if ((strFileFormat == ".rar") || (strFileFormat == ".zip") || (strFileFormat == ".RAR") || (strFileFormat == ".ZIP"))
                    {
                        // The default command uses WinRAR "e", which extracts without folder paths
                        // into the archive's folder, overwriting silently (-y, -o+, -inul).
                        command = " e \"" + FilePath + "\" \"" + Path.GetDirectoryName(FilePath) + "\" -r -ep1 -inul -y -o+";
                        // When the folder path contains a space after its first character, the
                        // command is rebuilt with "x" and fully quoted paths.
                        if (Path.GetDirectoryName(FilePath).IndexOf(' ')>0)
                        {
                            command = "x -inul -y -o+ -ep1 " + "\"" + Path.GetDirectoryName(FilePath) + "\\" + Path.GetFileName(FilePath) + "\"" + " \"" + Path.GetDirectoryName(FilePath) + "\"";

                        }
                        // The copy of WinRAR beside the application is preferred; otherwise the
                        // default install path is tried.
                        if (!(System.IO.File.Exists(Application.StartupPath + @"\WinRAR.exe")))
                            WinRarPath = "C:\\Program Files\\WinRAR\\WinRAR.exe";

                        System.Diagnostics.Process process = new System.Diagnostics.Process();

                        process.StartInfo.FileName = WinRarPath;
                        process.StartInfo.Arguments = command;

                        process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                        process.StartInfo.WorkingDirectory = Path.GetDirectoryName(FilePath);
                        process.Start();

                        // After a fixed 5-second wait, any process named "RAR" is killed; the code
                        // then still blocks until the WinRAR process it started exits.
                        Thread.Sleep(5000);

                        foreach (Process clsProcess in Process.GetProcessesByName("RAR"))
                        {
                            if (clsProcess.ProcessName == "RAR")
                            {
                                clsProcess.Kill();
                            }
                        }

                        process.WaitForExit();

                        process.Close();
                        return "Download completed.";
                    }
                    else
                    {
                        return "File format not supported.";
                    }
                }
                else
                {
                    return "File not Found.";
                }
            }
            catch (Exception error)
            {
                // Exceptions are turned into the returned message, which the caller shows before
                // restarting the application anyway.
                return "Oops!. Something went wrong " + error.Message;
            }

        }


    }
}
