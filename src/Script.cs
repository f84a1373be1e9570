using System;
using System.Diagnostics;
using System.Linq;

namespace AutoAndroid
{
    /// <summary>
    /// Start and stop script
    /// </summary>

    internal class Script
    {
        /// <summary>
        /// Only one process is tracked. Each StartScript replaces it, so Kill and status calls
        /// reach only the latest launch.
        /// </summary>
        private Process process = new Process();
        /// <summary>
        /// Serial of the phone the tracked process was started for; null until the first start.
        /// </summary>
        private string? _serial;
        /// <summary>
        /// FilePath with an empty argument only reads this, so once set it is never reset to empty.
        /// </summary>
        private string _filepath = "";
        internal Script(Button startScriptButton, Button stopScriptButton)
        {
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.UseShellExecute = false;
        }
        /// <summary>
        /// Start the script for selected device.
        /// </summary>
        internal void StartScript(string[] args, string deviceName)
        {
            process = new Process();
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.UseShellExecute = false;
            string script = FilePath();
            process.StartInfo.FileName = script;
            foreach (var arg in args)
            {
                // Null or empty entries from getArgs are skipped and never reach the script.
                if (!string.IsNullOrEmpty(arg))
                {
                    process.StartInfo.ArgumentList.Add(arg);
                }
            }
            process.Start();
            _serial = deviceName;
        }
        /// <summary>
        /// True while the tracked process runs; a process that never started or has ended has
        /// nothing to kill or report.
        /// </summary>
        private bool IsRunning()
        {
            return _serial != null && !process.HasExited;
        }
        /// <summary>
        /// Kill script's process at selected device.
        /// </summary>
        internal void KillScript(string deviceName)
        {
            if (IsRunning() && _serial == deviceName)
            {
                process.Kill();
            }
        }
        /// <summary>
        /// Kill all script's processes at all device.
        /// </summary>
        internal void KillAllScripts()
        {
            if (IsRunning())
            {
                process.Kill();
            }
        }
        /// <summary>
        /// Check script's status at selected device.
        /// </summary>
        internal bool GetStatus(string deviceName, string logpath)
        {
            return IsRunning() && _serial == deviceName;
        }
        /// <summary>
        /// Buffer for path of selected script file.
        /// </summary>
        internal string FilePath(string filepath = "") { if (filepath != "") { _filepath = filepath; } return _filepath; }

        
    }
}
