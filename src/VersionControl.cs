using System.Diagnostics;
using System.IO.Compression;

namespace AutoAndroid
{
    /// <summary>
    /// Applies an update package waiting in Temp/.
    /// </summary>
    internal static class VersionControl
    {
        /// <summary>
        /// Every .zip in temppath is unpacked over programmPath, keeping its folders and replacing
        /// the files there, and is then deleted. A package that holds a new program file first has
        /// the running one moved aside into temppath, since a running program's file can't be
        /// overwritten on Windows; the clean-up at close removes it. The program then restarts on
        /// the new file.
        /// </summary>
        public static void UpdateVersion(AutoAndroid form, string temppath, string programmPath)
        {
            bool newProgram = false;
            foreach (string package in Directory.GetFiles(temppath, "*.zip"))
            {
                using (ZipArchive archive = ZipFile.OpenRead(package))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        string target = Path.Combine(programmPath, entry.FullName);
                        if (entry.Name == "")
                        {
                            Directory.CreateDirectory(target);
                            continue;
                        }
                        if (entry.FullName == AutoAndroid.programmName)
                        {
                            File.Delete(temppath + entry.FullName);
                            File.Move(target, temppath + entry.FullName);
                            newProgram = true;
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        entry.ExtractToFile(target, true);
                    }
                }
                File.Delete(package);
            }
            if (newProgram)
            {
                Process.Start(new ProcessStartInfo(programmPath + AutoAndroid.programmName) { UseShellExecute = false });
                form.Close();
            }
        }
    }
}
