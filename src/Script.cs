using System;
using System.Collections.Generic;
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
        /// The last process started for each phone's serial, so Kill and status calls reach every
        /// phone's launch.
        /// </summary>
        private Dictionary<string, Process> processes = new Dictionary<string, Process>();
        /// <summary>
        /// FilePath with an empty argument only reads this, so once set it is never reset to empty.
        /// </summary>
        private string _filepath = "";
        internal Script(Button startScriptButton, Button stopScriptButton)
        {
        }
        /// <summary>
        /// Start the script for selected device.
        /// </summary>
        internal void StartScript(string[] args, string deviceName)
        {
            Process process = new Process();
            process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            process.StartInfo.CreateNoWindow = true;
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.FileName = FilePath();
            foreach (var arg in args)
            {
                // Null or empty entries from getArgs are skipped and never reach the script.
                if (!string.IsNullOrEmpty(arg))
                {
                    process.StartInfo.ArgumentList.Add(arg);
                }
            }
            process.Start();
            if (processes.TryGetValue(deviceName, out Process? previous))
            {
                previous.Dispose();
            }
            processes[deviceName] = process;
        }
        /// <summary>
        /// True while the phone's process runs; a phone with no started process, or one that has
        /// ended, has nothing to kill or report.
        /// </summary>
        private bool IsRunning(string deviceName)
        {
            return processes.TryGetValue(deviceName, out Process? started) && !started.HasExited;
        }
        /// <summary>
        /// Kill script's process at selected device.
        /// </summary>
        internal void KillScript(string deviceName)
        {
            if (IsRunning(deviceName))
            {
                processes[deviceName].Kill();
            }
        }
        /// <summary>
        /// Kill all script's processes at all device.
        /// </summary>
        internal void KillAllScripts()
        {
            foreach (string deviceName in processes.Keys)
            {
                KillScript(deviceName);
            }
        }
        /// <summary>
        /// Check script's status at selected device.
        /// </summary>
        internal bool GetStatus(string deviceName, string logpath)
        {
            return IsRunning(deviceName);
        }
        /// <summary>
        /// Buffer for path of selected script file.
        /// </summary>
        internal string FilePath(string filepath = "") { if (filepath != "") { _filepath = filepath; } return _filepath; }

        
    }
}
