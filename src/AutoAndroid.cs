/*
 * Runs the main window. Load prepares the per-run log and result files, starts the adb server if
 * needed, adds one button row per device and lists the folders under scripts/. Picking a script
 * reads its MANIFEST and builds input fields. Start checks those fields and launches the script's
 * program for each chosen device through Script, with arguments from getArgs. LogUpdater copies
 * both files into the log and result boxes each second, and DeviceUpdater rebuilds the rows when a
 * new serial appears. Every handler shares the selected device and the control lists.
 */
using AdvancedSharpAdbClient;
using OpenQA.Selenium;
using OpenQA.Selenium.Appium;
using OpenQA.Selenium.Appium.Android;
using System.IO.Compression;
using System.Drawing;
namespace AutoAndroid
{
    /// <summary>
    /// Interaction with device, init VersionControl.
    /// </summary>
    internal partial class AutoAndroid : Form
    {
        #region Session

        /// <summary>
        /// Substring that every shown log line must contain; the empty default matches all lines,
        /// because any string contains the empty string.
        /// </summary>
        private string logfilter = "";
        /// <summary>
        /// Created in AutoAndroid_Load; the handlers that query devices or send commands need it
        /// set.
        /// </summary>
        private AdvancedAdbClient? client;
        /// <summary>
        /// One Device per adb device, in the order GetDevices returned them. deviceButtons is
        /// filled in the same loop, so the same index in both lists refers to the same device.
        /// </summary>
        private List<Device> devices = new List<Device>();
        /// <summary>
        /// The selected device; Start, Stop, Browse and Save act on it unless All devices is
        /// checked. It stays null while no device is connected.
        /// </summary>
        private Device? device;
        /// <summary>
        /// Index i receives the result lines tagged [res(i+1)], so the order of the Add calls in
        /// the constructor fixes which box shows which result.
        /// </summary>
        private List<TextBox> ResultBoxes = new List<TextBox>();
        private List<Button> deviceButtons = new List<Button>();
        private List<Label> ScriptLabeles = new List<Label>();
        /// <summary>
        /// Fields of type string; choice fields are in ScriptComboboxes. Both are passed to
        /// getArgs, which matches them to manifest entries by Tag.
        /// </summary>
        private List<TextBox> ScriptTextboxes = new List<TextBox>();
        private List<ComboBox> ScriptComboboxes = new List<ComboBox>();
        /// <summary>
        /// Text boxes of changeable fields. getArgs never sees them: their values reach the script
        /// only through Temp files written by KeepScriptValue.
        /// </summary>
        private List<TextBox> scriptChangeableBox = new List<TextBox>();
        /// <summary>
        /// Full paths of the Temp value files written so far, without duplicates; getArgs reads
        /// values from them.
        /// </summary>
        private List<string> scriptFilePath = new List<string>();
        private List<Button> scriptButtons = new List<Button>();
        private Script? script;
        private ManifestReader? manifest;
        private Settings? settings;

        #endregion

        public AutoAndroid()
        {
            InitializeComponent();
            ResultBoxes.Add(ResBox1);
            ResultBoxes.Add(ResBox2);
            ResultBoxes.Add(ResBox3);
            ResultBoxes.Add(ResBox4);
        }

        public static void Appiumtest()
        {
            AppiumOptions options = new AppiumOptions();
            options.AddAdditionalAppiumOption("devicename", "hui");
            AndroidDriver driver= new AndroidDriver(options);
        }

        /// <summary>
        /// Appends one timestamped line ending in \r\n, the separator CheckScriptStatus splits on;
        /// AppendAllText creates the file if it is missing.
        /// </summary>
        public static void logout(string path, string msg)
        {
            File.AppendAllText(path,DateTime.Now.ToString() + " AutoAndroid: " + msg + "\r\n");
        }

        /// <summary>
        /// Example: resout(2, path, "done") appends "[res2]&lt;time&gt; AutoAndroid: done \r\n";
        /// CheckScriptStatus strips the tag and shows the rest in the second result box.
        /// </summary>
        public static void resout(int numresult, string path, string msg)
        {
            string logs = "[res"+numresult+ "]"+DateTime.Now.ToString() + " AutoAndroid: " + msg + " \r\n";
            File.AppendAllText(path, logs);
        }

        /// <summary>
        /// Each UTF-16 code unit becomes its decimal value followed by a comma, so "Hi" becomes
        /// "72,105,". The list is sent to the selected device as the int-array extra chars of an
        /// ADB_INPUT_CHARS broadcast.
        /// </summary>
        public void sendUnicodeString(string msg)
        {
            string msgasdigits = "";
            foreach (char symbol in msg.ToCharArray())
            {
                msgasdigits += ((int)symbol).ToString() + ",";
            }
            ConsoleOutputReceiver receiver = new ConsoleOutputReceiver();
            client.ExecuteRemoteCommand("am broadcast -a ADB_INPUT_CHARS --eia chars '"+ msgasdigits + "'", device.ID, receiver);
        }

        private void AutoAndroid_Load(object sender, EventArgs e)
        {
            // Runs first so that both files exist before anything is logged or read:
            // CheckScriptStatus opens them with FileMode.Open, which throws on a missing file.
            UpdateFiles();
            VersionControl.UpdateVersion(this,temppath,programmPath);
            script = new Script(StartScriptButton, StopScriptButton);
            settings = new Settings(SmartInputBox);
            AdbServer server = new AdbServer();
            // The server is started only when none is running; a failed start is logged, and
            // loading goes on to create the client.
            if (!AdbServer.Instance.GetStatus().IsRunning)
            {
                if (server.StartServer(adbpath, false) != StartServerResult.Started)
                {
                    logout(logpath, "Can't start adb server!");
                }
            }
            
            client = new AdvancedAdbClient();

            logFilterBox.Items.Add("");
            foreach (DeviceData deviceData in client.GetDevices())
            {
                devices.Add(new Device(deviceData));
                CreateNewDeviceButton(devices[devices.Count - 1]);
                logFilterBox.Items.Add(deviceData.Serial);
            }

            // With no device, the log timer stays off until DeviceUpdater finds one, and device
            // stays null.
            if (devices.Count != 0)
            {
                device = devices[0];
                LogUpdater.Enabled = true;
                DeviceButtonActivate(deviceButtons[0]);
            }
            // Always enabled, so the device list is checked every 30 seconds whether or not a
            // device was found.
            DeviceUpdater.Enabled = true;
            
            foreach (var dirname in Directory.GetDirectories(scriptpath))
            {
                // Keeps only the folder's own name, whichever separator the system uses.
                // ScriptListBox_SelectedIndexChanged joins it back onto scriptpath.
                ScriptListBox.Items.Add(Path.GetFileName(dirname));
            }
        }
        /// <summary>
        /// Appending an empty string creates a missing file and leaves an existing one as it is;
        /// the logs folder itself must already exist.
        /// </summary>
        private static void UpdateFiles()
        {
            File.AppendAllText(logpath, "");
            File.AppendAllText(resultpath, "");
        }
        /// <summary>
        /// This Function use to create new device button.
        /// </summary>
        private void CreateNewDeviceButton(Device newdevice)
        {
            // Each device gets a 55-pixel-high row docked at the top of DeviceBox. The image
            // button on the right starts scrcpy, and the text button filling the rest selects the
            // device.
            Panel panel = new Panel();
            panel.Dock = DockStyle.Top;
            panel.Size = new Size(305, 55);
            DeviceBox.Controls.Add(panel);
            Button scrcpybutton = new Button();
            scrcpybutton.BackgroundImage = Image.FromFile("res/androidoffimg.png");
            scrcpybutton.Size = new Size(55, 55);
            scrcpybutton.Dock = DockStyle.Right;
            scrcpybutton.UseVisualStyleBackColor = true;
            scrcpybutton.Click += new EventHandler(StartScrcpyButton_Click);
            scrcpybutton.Tag = newdevice.ID.Serial;
            scrcpybutton.FlatAppearance.BorderSize= 0;
            scrcpybutton.FlatStyle = FlatStyle.Flat;
            panel.Controls.Add(scrcpybutton);
            // Kept on the Device so that DeviceUpdater_Tick can dispose its image before the rows
            // are torn down.
            newdevice.ScrcpyButton = scrcpybutton;
            Button button = new Button();
            button.Dock = DockStyle.Fill;
            button.FlatAppearance.BorderSize = 0;
            button.FlatStyle = FlatStyle.Flat;
            button.Text = newdevice.ID.Model + "\r\n" + newdevice.ID.Serial;
            button.Tag = newdevice.ID.Serial;
            button.TextAlign = ContentAlignment.TopCenter;
            button.Click += new EventHandler(DeviceButton_Click);
            button.Font = new Font("Segoe UI", 8.25F, GraphicsUnit.Point);
            panel.Controls.Add(button);
            deviceButtons.Add(button);            
        }

        private void LogUpdater_Tick(object sender, EventArgs e)
        {
            // Fired by LogUpdater every 1000 ms. The file scan runs here on the UI thread, since
            // the boxes it fills may only be touched from it: from a pool thread, AppendText
            // deadlocks the window under Mono.
            CheckScriptStatus();
            
        }
        /// <summary>
        /// Re-reads both whole files on every tick and appends only the lines whose text is not yet
        /// in the target box, so a line repeated word for word is shown once. The empty piece after
        /// the final \r\n is never appended, since every text contains the empty string.
        /// </summary>
        private void CheckScriptStatus()
        {

            var fileInfo = new FileInfo(logpath);

            // FileShare.ReadWrite lets the file be opened for reading while other processes may
            // still be writing to it.
            using (var reader = new StreamReader(fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                var txt = reader.ReadToEnd();

                foreach (string line in txt.Split("\r\n"))
                {
                    if (line.Contains(logfilter) && !logoutBox.Text.Contains(line))
                    {
                        logoutBox.AppendText(line + "\r\n");
                    }
                }
            }
            var resultInfo = new FileInfo(resultpath);
            using (var reader = new StreamReader(resultInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                var txt = reader.ReadToEnd();
                foreach (string line in txt.Split("\r\n"))
                {
                    for (int i = 0; i < ResultBoxes.Count; i++) 
                    { 
                        // Example: "[res3]12:00 ok" matches only at i = 2 and lands in ResBox3 as
                        // "12:00 ok"; a line with no tag reaches no box.
                        string subline = line.Replace("[res" + (i+1) + "]","");
                        if (line.Contains("[res" + (i + 1) + "]") && !ResultBoxes[i].Text.Contains(subline))
                        {
                            ResultBoxes[i].AppendText(subline + "\r\n");
                        }
                    }
                    
                }
            }
            // This loop variable hides the device field, and every device's flag is refreshed, not
            // just the selected one's. DeviceButtonActivate later uses the flag to decide whether
            // Start or Stop is enabled.
            foreach (Device device in devices)
            {
                // A device counts as running while the last process started for it still runs.
                device.ScriptIsStarted = script.GetStatus(device.ID.Serial, logpath);
            }
        }

        private void StartScriptButton_Click(object sender, EventArgs e)
        {
            // FilePath() stays "" until a selected script folder has contained an .exe file.
            if (script.FilePath() == "")
            {
                logout(logpath, "Script path incorrect!");
                return;
            }
            bool okay = true;
            foreach (var textarea in ScriptTextboxes)
            {
                // Tag holds the manifest name, so every named field must be filled; a single empty
                // field logs "Fill all fields!" and nothing starts.
                if (textarea.Text == "" && textarea.Tag.ToString() != "")
                {
                    okay = false;
                }
            }
            foreach (var combobox in ScriptComboboxes)
            {
                if (combobox.Text == "" && combobox.Tag.ToString() != "")
                {
                    okay = false;
                }
            }

            if (okay)
            {
                // Writes every changeable box's current text to its Temp file first, so getArgs
                // sees the latest value even if Save was not clicked. Browse buttons match no
                // changeable box and do nothing here.
                foreach (var button in scriptButtons)
                {
                    AcceptChangeableVar(button);
                }
                if (AllDeviceScriptBox.Checked)
                {
                    StartScriptForAllDevices();
                }
                else
                {
                    StartScriptForDevice();
                }
                // Values are passed to SmartInput.AddValue under their field names only after the
                // launch; CreateScriptParametrList reads them back with GetValue to prefill the
                // fields.
                foreach (TextBox textarea in ScriptTextboxes)
                {
                    SmartInput.AddValue(true,textarea.Tag.ToString(),textarea.Text);
                }
                foreach (ComboBox combobox in ScriptComboboxes)
                {
                    SmartInput.AddValue(true,combobox.Tag.ToString(), combobox.Text);
                }
            }
            else
            {
                logout(logpath, "Fill all fields!");
            }

        }
        private void StartScriptForDevice()
        {
            // Arguments are built for the selected device's serial. The script name and field
            // values are then stored on the Device, so DeviceButtonActivate can restore them when
            // the user switches back to it.
            script.StartScript(manifest.getArgs(adbpath, device.ID.Serial, logpath, resultpath,ScriptTextboxes, ScriptComboboxes, scriptFilePath),device.ID.Serial) ;
            device.ScriptIsStarted = true;
            device.ClearScript();
            device.Script = ScriptListBox.Text;
            foreach (TextBox textarea in ScriptTextboxes)
            {
                device.ScriptTextBoxesAddValue(textarea.Text);
            }
            foreach (ComboBox combobox in ScriptComboboxes)
            {
                device.ScriptComboBoxesAddValue(combobox.SelectedIndex);
            }
        }
        private void StartScriptForAllDevices()
        {
            // Script keeps the process started for each device, so Stop reaches every launch.
            for (int i = 0; i < devices.Count; i++)
            {
                script.StartScript(manifest.getArgs(adbpath, devices[i].ID.Serial, logpath, resultpath, ScriptTextboxes, ScriptComboboxes, scriptFilePath), devices[i].ID.Serial);
                // Sleeps on the UI thread, so the window does not respond for one second per
                // device while the scripts are launched.
                Thread.Sleep(1000);
                devices[i].ScriptIsStarted = true;
                devices[i].ClearScript();
                devices[i].Script = ScriptListBox.Text;
                foreach (TextBox textarea in ScriptTextboxes)
                {
                    devices[i].ScriptTextBoxesAddValue(textarea.Text);
                }
                foreach (ComboBox combobox in ScriptComboboxes)
                {
                    devices[i].ScriptComboBoxesAddValue(combobox.SelectedIndex);
                }
            }
        }
        /// <summary>
        /// Tests each file's whole path: a path containing ".exe" becomes the program to run, and
        /// one containing "MANIFEST" becomes the manifest. When several files match, the last one
        /// listed wins.
        /// </summary>
        private async void ScriptListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string manifestFilePath = "";
            // scriptpath came from GetFullPath("scripts/") and keeps its trailing separator, so
            // the folder name can be appended directly.
            foreach (string path in Directory.GetFiles(scriptpath + ScriptListBox.Text))
            {
                if (path.Contains(".exe"))
                {
                    script.FilePath(path);
                }
                if (path.Contains("MANIFEST"))
                {
                    manifestFilePath = path;
                }
            }
            
            // Without a manifest, the method stops here and the fields built for the previous
            // script stay on the page.
            if (manifestFilePath == "")
            {
                logout(logpath, "Script's MANIFEST file not exist!");
                return;
            }
            SecondTab.SelectTab(InfoPage);
            
            manifest = new ManifestReader(manifestFilePath);
            InfoBox.Text = manifest.GetInfo;
            ClearScriptParametrList();
            CreateScriptParametrList();
            
        }
        /// <summary>
        /// This function use to clear or delete script's arguments.
        /// </summary>
        private void ClearScriptParametrList()
        {
            // Every control list is emptied along with the page, so later lookups by Tag see only
            // the new script's fields.
            foreach (var label in ScriptLabeles)
            {
                ScriptPage.Controls.Remove(label);
            }
            ScriptLabeles.Clear();
            foreach (var textBox in ScriptTextboxes)
            {
                ScriptPage.Controls.Remove(textBox);
            }
            ScriptTextboxes.Clear();
            foreach (var comboBox in ScriptComboboxes)
            {
                ScriptPage.Controls.Remove(comboBox);
            }
            ScriptComboboxes.Clear();
            foreach (var textBox in scriptChangeableBox)
            {
                ScriptPage.Controls.Remove(textBox);
            }
            scriptChangeableBox.Clear();
            foreach (var button in scriptButtons)
            {
                ScriptPage.Controls.Remove(button);
            }
            scriptButtons.Clear();
        }
        /// <summary>
        /// This Function create selected script's arguments.
        /// </summary>
        private void CreateScriptParametrList()
        {
            // distance moves each following row 29 pixels down. Labels sit at y 38 + distance and
            // inputs at y 35 + distance, so the first row's box is at 35 and the second's at 64. A
            // "var" entry gets no label and no control, and it does not move the rows.
            int distance = 0;
            for ( int i = 0; i < manifest.Types.Count; i++)
            {
                if (manifest.Types[i] != "var")
                {
                    Label newLabel = new Label();
                    newLabel.Text = manifest.Names[i];
                    newLabel.Location = new Point(6, 38 + distance);
                    ScriptPage.Controls.Add(newLabel);
                    ScriptLabeles.Add(newLabel);
                }
                
                if (manifest.Types[i] == "string")
                {
                    TextBox newTextBox = new TextBox();
                    newTextBox.Tag = manifest.Names[i];
                    newTextBox.Size = new Size(140, 23);
                    newTextBox.Location = new Point(108, 35 + distance);
                     newTextBox.Text = SmartInput.GetValue(true, manifest.Names[i]);
                    ScriptPage.Controls.Add(newTextBox);
                    ScriptTextboxes.Add(newTextBox);
                    distance += 29;

                }
                // A path entry gets only a Browse button at x 254, next to its label; the chosen
                // file reaches the script through a Temp file.
                if (manifest.Types[i] == "path")
                {
                    Button newButton = new Button();
                    newButton.Size = new Size(75, 23);
                    newButton.Location = new Point(254, 35 + distance);
                    newButton.Click += new EventHandler(BrowseButton_Click);
                    newButton.Tag = manifest.Names[i];
                    newButton.Text = "Browse";
                    ScriptPage.Controls.Add(newButton);
                    scriptButtons.Add(newButton);
                    distance += 29;
                }
                if (manifest.Types[i] == "choice")
                {
                    ComboBox newComboBox = new ComboBox();
                    newComboBox.Tag = manifest.Names[i];
                    // Choices is filled at the same index as Types, so entry i's options are found
                    // at Choices[i].
                    foreach (var item in manifest.Choices[i])
                    {
                        newComboBox.Items.Add(item);
                    }
                    newComboBox.Size = new Size(140, 23);
                    newComboBox.Location = new Point(108, 35 + distance);
                    // IndexOf returns -1 when the remembered value is not among the options, which
                    // leaves the box empty.
                    newComboBox.SelectedIndex = newComboBox.Items.IndexOf(SmartInput.GetValue(true, manifest.Names[i]));
                    ScriptPage.Controls.Add(newComboBox);
                    ScriptComboboxes.Add(newComboBox);
                    distance += 29;
                }
                if (manifest.Types[i] == "changeable")
                {
                    TextBox newTextBox = new TextBox();
                    newTextBox.Tag = manifest.Names[i];
                    newTextBox.Size = new Size(140, 23);
                    newTextBox.Location = new Point(108, 35 + distance);
                    newTextBox.Text = SmartInput.GetValue(true, manifest.Names[i]);
                    ScriptPage.Controls.Add(newTextBox);
                    scriptChangeableBox.Add(newTextBox);

                    Button newButton = new Button();
                    // The box and the button get the very same string object as their Tag.
                    // AcceptChangeableVar needs this, because it pairs them with ==, which
                    // compares object references.
                    newButton.Tag = manifest.Names[i];
                    newButton.Size = new Size(70, 23);
                    newButton.Location = new Point(254, 35 + distance);
                    newButton.Text = "Save";
                    newButton.Click += new EventHandler(ChangeableButton_Click);
                    ScriptPage.Controls.Add(newButton);
                    scriptButtons.Add(newButton);

                    distance += 29;
                }
            }
        }

        private void BrowseButton_Click(object sender, EventArgs e)
        {
            // The chosen file is kept like a changeable value, so getArgs passes it as name=<file>.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The file is stored for the selected device only, even when All devices is
                // checked.
                KeepScriptValue(device, ((Button)sender).Tag, openFileDialog1.FileName);
            }
        }
        private void StopScriptButton_Click(object sender, EventArgs e)
        {
            // With All checked, kills every device's script process and marks every device
            // stopped; else only the selected device's.
            if (AllDeviceScriptBox.Checked)
            {
                script.KillAllScripts();
                foreach (var device in devices)
                {
                    device.ScriptIsStarted = false;
                }
            }
            else
            {
                script.KillScript(device.ID.Serial);
                device.ScriptIsStarted=false;
            }
        }

        /// <summary>
        /// Does nothing for a sender that is not a device button. Otherwise it resets every device
        /// button's color, darkens the sender and restores the matched device's script and field
        /// values.
        /// </summary>
        public void DeviceButtonActivate(object sender)
        {
            if (deviceButtons.Contains((Button)sender))
            {
                foreach (Button devicebutton in deviceButtons)
                {
                    devicebutton.BackColor = SystemColors.Control;
                }
                foreach (Device device in devices)
                {
                    if (device.ID.Serial == ((Button)sender).Tag.ToString())
                    {
                        this.device = device;
                        ((Button)sender).BackColor = SystemColors.ControlDark;
                        if (device.Script != "")
                        {
                            // Changing the index raises ScriptListBox_SelectedIndexChanged, which
                            // rebuilds the fields before the loops below fill them; the saved
                            // values are applied by position.
                            ScriptListBox.SelectedIndex = ScriptListBox.Items.IndexOf(device.Script);
                        }
                        for (int i = 0; i < ScriptTextboxes.Count; i++)
                        {
                            // An empty saved text is skipped, so the prefilled value stays.
                            if (device.ScriptTextBoxes.Count > i && device.ScriptTextBoxes[i] != "")
                            {
                                ScriptTextboxes[i].Text = device.ScriptTextBoxes[i];
                            }
                        }
                        for (int i = 0; i < ScriptComboboxes.Count; i++)
                        {
                            if (device.ScriptComboBoxes.Count > i)
                            {
                                ScriptComboboxes[i].SelectedIndex = device.ScriptComboBoxes[i];
                            }
                        }
                        // Exactly one of Start and Stop is enabled, following the device's running
                        // flag.
                        StartScriptButton.Enabled = !device.ScriptIsStarted;
                        StopScriptButton.Enabled = !StartScriptButton.Enabled;
                    }
                }
            }
            
        }

        private void DeviceButton_Click(object sender, EventArgs e)
        {
            DeviceButtonActivate(sender);
        }

        private void ChangeableButton_Click(object sender, EventArgs e)
        {
            AcceptChangeableVar(sender);
        }

        /// <summary>
        /// With All devices checked, the value is written to a Temp file for every device;
        /// otherwise only for the selected one.
        /// </summary>
        private void AcceptChangeableVar(object sender)
        {
            foreach (var textBox in scriptChangeableBox)
            {
                if (((Button)sender).Tag == textBox.Tag)
                {
                    if (AllDeviceScriptBox.Checked)
                    {
                        foreach (var device in devices)
                        {
                            KeepScriptValue(device, textBox.Tag, textBox.Text);
                        }
                    }
                    else
                    {
                        KeepScriptValue(device, textBox.Tag, textBox.Text);
                    }
                    
                }
            }
        }
        /// <summary>
        /// Writes a value for the script into Temp/&lt;serial&gt;-&lt;name&gt;, which getArgs reads.
        /// </summary>
        private void KeepScriptValue(Device device, object? tag, string text)
        {
            // Example: serial "abc" and name "speed" give Temp/abc-speed; the Temp folder must
            // already exist.
            string fullpath = Path.GetFullPath("Temp/" + device.ID.Serial + "-" + tag?.ToString());
            File.WriteAllText(fullpath, text);
            if (!scriptFilePath.Contains(fullpath))
            {
                scriptFilePath.Add(fullpath);
            }
        }
        private void StartScrcpyButton_Click(object sender, EventArgs e)
        {
            foreach (var device in devices)
            {
                if (device.ID.Serial == ((Button)sender).Tag.ToString())
                {
                    device.StartScrcpy();
                }
            }

        }
        /// <summary>
        /// The filter stays in logfilter for later LogUpdater ticks; the box is emptied and
        /// refilled from the whole log at once.
        /// </summary>
        private void logFilterButton_Click(object sender, EventArgs e)
        {
            logfilter = logFilterBox.Text;
            logoutBox.Text = "";
            var fileInfo = new FileInfo(logpath);

            using (var reader = new StreamReader(fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                var txt = reader.ReadToEnd();

                foreach (string line in txt.Split("\r\n"))
                {
                    if (line.Contains(logfilter) && !logoutBox.Text.Contains(line))
                    {
                        logoutBox.AppendText(line + "\r\n");
                    }
                }
            }
        }
        /// <summary>
        /// Runs every 30 seconds and when the Update button is clicked. Only a serial not yet in
        /// devices starts a rebuild; a device that has disappeared does not. When adb reports no
        /// device, needUpdate keeps its initial true and the rows are rebuilt each time.
        /// </summary>
        private void DeviceUpdater_Tick(object sender, EventArgs e)
        {

            bool needUpdate = true;
            foreach (var device in client.GetDevices()) 
            {
                needUpdate = true;
                foreach (Device devicenow in devices)
                {
                    if (devicenow.ID.Serial == device.Serial)
                    {
                        needUpdate = false;
                    }
                }
                if (needUpdate)
                {
                    break;
                }
            }
            if (needUpdate)
            {
                // The old rows and the designer's Update button are disposed and cleared, so an
                // equivalent button is recreated and wired to this method.
                Button reloader = new Button();
                reloader.Dock = DockStyle.Bottom;
                reloader.Font = new Font("Segoe UI", 14.25F, FontStyle.Bold, GraphicsUnit.Point);
                reloader.Location = new Point(0, 737);
                reloader.Name = "UpadateButton";
                reloader.Size = new Size(305, 56);
                reloader.TabIndex = 0;
                reloader.Text = "Upadate";
                reloader.UseVisualStyleBackColor = true;
                reloader.Click += new EventHandler(DeviceUpdater_Tick);
                logFilterBox.Items.Clear();
                logFilterBox.Items.Add("");
                foreach (Device olddevice in devices)
                {
                    // Releases the images loaded by Image.FromFile, which keeps its file locked
                    // until the image is disposed.
                    olddevice.ScrcpyButton.Image?.Dispose();
                    olddevice.ScrcpyButton.BackgroundImage.Dispose();
                }
                // ToList copies the collection first, since disposing a control removes it from
                // DeviceBox.Controls during the loop.
                foreach (Control control in DeviceBox.Controls.Cast<Control>().ToList())
                {
                    control.Dispose();
                }
                DeviceBox.Controls.Clear();
                DeviceBox.Controls.Add(reloader);
                deviceButtons.Clear();
                devices.Clear();
                // Every script process is killed before the device list is rebuilt.
                script.KillAllScripts();
                foreach (DeviceData deviceData in client.GetDevices())
                {
                    devices.Add(new Device(deviceData));
                    CreateNewDeviceButton(devices[devices.Count - 1]);
                    logFilterBox.Items.Add(deviceData.Serial);
                }

                if (devices.Count != 0)
                {
                    device = devices[0];
                    LogUpdater.Enabled = true;
                    DeviceButtonActivate(deviceButtons[0]);
                }
            }
            
        }

        /// <summary>
        /// Deletes every file in Temp/, including smartinput.cfg and the per-device value files, so
        /// values do not carry over to the next run.
        /// </summary>
        private void AutoAndroid_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (var file in Directory.GetFiles("Temp/"))
            {
                File.Delete(file);
            }
        }
    }
}
