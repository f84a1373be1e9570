/*
 * Holds the state for one Android device reached through ADB: its DeviceData, the script name, a
 * status string, a run flag and the values gathered for the script (text entries, combo-box
 * indices, byte arrays). StartScrcpy launches scrcpy.exe against the device's serial and replaces
 * any process it started earlier. The ScriptIsStarted setter changes the image on the assigned
 * button, so ScrcpyButton must be set before that setter runs.
 */
using AdvancedSharpAdbClient;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace AutoAndroid
{
    internal class Device
    {
        DeviceData _id;
        bool _startScript;
        /// <summary>
        /// The status text starts as "Stop" and changes only when a caller sets ScriptStatus.
        /// </summary>
        string _scriptStatus = "Stop";
        string _script;
        List<string> _scriptTextboxes = new List<string>();
        List<int> _scriptComboboxes = new List<int>();
        List<byte[]> _scriptChangeableBytes = new List<byte[]>();
        System.Diagnostics.Process _process;
        PictureBox _picStatus;
        Button _scrcpyButton;

     
        public Device(DeviceData id)
        {
            _id = id;
            _startScript = false;
            _script = "";
        }

        public void StartScrcpy()
        {
            // Asks any earlier scrcpy window to close and releases its handle, so the device
            // tracks only the newest process.
            if (_process != null)
            {
                _process.CloseMainWindow();
                _process.Close();
                _process = null;
            }
            _process = new System.Diagnostics.Process();
            _process.StartInfo.FileName = "scrcpy.exe";
            _process.StartInfo.UseShellExecute = false;
            _process.StartInfo.CreateNoWindow = true;
            // The -s option picks the device by serial, and the serial is also used as the window
            // title.
            _process.StartInfo.Arguments = $"-s {_id.Serial} --window-title={_id.Serial} --window-width=300";
            _process.Start();
        }


        public Button ScrcpyButton { get => _scrcpyButton; set => _scrcpyButton = value; }


        /// <summary>
        /// Clears the script name and the stored field values. ScriptChangeableBytes is kept.
        /// </summary>
        public void ClearScript()
        {
            _script = "";
            _scriptTextboxes.Clear();
            _scriptComboboxes.Clear();
        }
        public PictureBox pictureBox { get => _picStatus; set => _picStatus = value; }

      
        public string ScriptStatus { get => _scriptStatus; set => _scriptStatus = value; }
        public bool ScriptIsStarted {
            get => _startScript;
            set
            {
                _startScript = value;
                // Disposes the old image before the new one is loaded. The ?. skips this when no
                // image is set, but a null button still throws.
                _scrcpyButton.Image?.Dispose();
                if (_startScript)
                {
                    // The image path is relative to the working directory.
                    _scrcpyButton.Image = Image.FromFile("res/androidimg.png");

                }
                else
                {
                    _scrcpyButton.Image = Image.FromFile("res/androidoffimg.png");

                }

            }
        }
        public string Script { get => _script; set => _script = value; }
        public void ScriptTextBoxesAddValue(string value)
        {
            _scriptTextboxes.Add(value);
        }
        /// <summary>
        /// The setters replace whole lists. The Add methods and ClearScript act on whichever list
        /// is current.
        /// </summary>
        public List<string> ScriptTextBoxes { get => _scriptTextboxes; set => _scriptTextboxes = value; }
        public List<int> ScriptComboBoxes { get => _scriptComboboxes; set => _scriptComboboxes = value; }
        public List<byte[]> ScriptChangeableBytes { get => _scriptChangeableBytes; set => _scriptChangeableBytes = value; }
        public void ScriptComboBoxesAddValue(int value)
        {
            _scriptComboboxes.Add(value);
        }

        public DeviceData ID { get => _id; }
    }
}
