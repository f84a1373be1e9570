/*
 * Runs a command line through cmd /c in a hidden child process and returns as soon as it has
 * started, without waiting for it or reading its output.
 */
using System.Diagnostics;

namespace AutoAndroid
{
    /// <summary>
    /// Just do Cmd commads silintly.
    /// </summary>
    partial class AutoAndroid
    {
        private void Cmd(string line)
        {
            #region  Creating new Process
            using Process process = new Process();
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.FileName = "cmd";
            process.StartInfo.Arguments = "/c " + line;
            process.Start();
            #endregion
        }

    }
}
