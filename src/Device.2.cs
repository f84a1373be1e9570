using AdvancedSharpAdbClient;
using scrcpy;
using scrcpy.Action;
using scrcpy.Core;
using scrcpy.Render;
using System.Collections.Generic;
using static System.Net.Mime.MediaTypeNames;
using System.Windows.Forms;

namespace AutoAndroid
{
    /// <summary>
    /// Per-device state: the adb data, whether a script is running, and the last script name and
    /// field values, which are restored when the device is selected again.
    /// </summary>
    public class Device
    {
        #region Properties
        private DeviceData _ID;
        private bool _ScriptIsStarted;
        private string _Script;

        private List<string> _ScriptTextBoxes = new List<string>();

        private List<int> _ScriptComboBoxes = new List<int>();
        private List<byte[]> _ScriptChangeableBytes = new List<byte[]>();
        public Button? ScrcpyButton { get; set; }

        public bool ScriptIsStarted { get => _ScriptIsStarted; set => _ScriptIsStarted = value; }
        public string Script { get => _Script; set => _Script = value; }

        public List<string> ScriptTextBoxes { get => _ScriptTextBoxes; set => _ScriptTextBoxes = value; }
        public List<int> ScriptComboBoxes { get => _ScriptComboBoxes; set => _ScriptComboBoxes = value; }
        public List<byte[]> ScriptChangeableBytes { get => _ScriptChangeableBytes; set => _ScriptChangeableBytes = value; }
        public DeviceData ID { get => _ID; set => _ID = value; }
        #endregion
        public Device(DeviceData data)
        {
            this._ID = data;
        }
        /// <summary>
        /// Clears the stored field values only. Script and ScriptChangeableBytes are kept.
        /// </summary>
        public void ClearScript()
        {
            _ScriptTextBoxes.Clear();
            _ScriptComboBoxes.Clear();
        }
        public void ScriptTextBoxesAddValue(string value) { _ScriptTextBoxes.Add(value); }

        public void ScriptComboBoxesAddValue(int value) { _ScriptComboBoxes.Add(value); }
        /// <summary>
        /// Opens a mirror window for this serial. The settings are saved before MainForm is built.
        /// Setting mainForm.Text afterwards makes the window show model, product and ADB.VERSION.
        /// </summary>
        public void StartStrcpy()
        {
            scrcpy_settings settings = new scrcpy_settings();
            settings.deviceId = _ID.Serial;
            settings.maxSize = 600;
            settings.showTouches = true;
            settings.wakeUp = true;
            settings.windowTitle = "Scrcpy" + ID.ToString();
            settings.bitRate = 608000000;
            settings.Save();
            MainForm mainForm = new MainForm(settings);
            mainForm.Text = "Scrcpy " +_ID.Model +" "+ _ID.Product+" "+ADB.VERSION;
            mainForm.Show();
        }
    }

}
