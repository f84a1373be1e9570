/*
 * Exercises the script page. Choosing a script builds one control per MANIFEST entry, tagged with
 * the entry's text, and Start runs the script with adb, log, serial and results arguments followed
 * by the field values. Tests read what the script received from the shared log file. They count
 * "SERIAL pid=" lines before and after a start so that runs from earlier tests are not mistaken
 * for the new one. Scripts are ended with kill or Stop, and Runs reads /proc so that a zombie
 * counts as ended.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace AutoAndroid.Tests
{
    /// <summary>
    /// Runs the test script scripts/echo, which writes "SERIAL pid=ID" and then each argument it
    /// gets to its -logs= file, and "[res1]SERIAL done" to its -results= file.
    /// </summary>
    [Collection("program")]
    public class ScriptTests
    {
        /// <summary>
        /// These are the serials of the fixture's two phones.
        /// </summary>
        private const string Pixel = "127.0.0.1:40011", Galaxy = "127.0.0.1:40012";
        private readonly ProgramFolder folder;

        public ScriptTests(ProgramFolder folder)
        {
            this.folder = folder;
        }

        /// <summary>
        /// Setting SelectedItem triggers the page rebuild for that script.
        /// </summary>
        private static void Choose(FormHost host, string script) => host.Run(() => host.Find<ComboBox>("ScriptListBox").SelectedItem = script);

        /// <summary>
        /// A field is found by its Tag, which is the manifest entry's text such as "-count=5";
        /// Single demands exactly one control of that type with the tag.
        /// </summary>
        private static T Field<T>(FormHost host, string tag) where T : Control => host.Tagged<T>("ScriptPage", tag).Single();

        private static void SelectPhone(FormHost host, string serial) => host.Click(host.Tagged<Button>("DeviceBox", serial).Single(b => b.Text != ""));

        /// <summary>
        /// Both fields are set in one Invoke on the UI thread.
        /// </summary>
        private static void Fill(FormHost host, string count, string mode)
        {
            host.Run(() =>
            {
                Field<TextBox>(host, "-count=5").Text = count;
                Field<ComboBox>(host, "mode=").SelectedItem = mode;
            });
        }

        /// <summary>
        /// Starts the echo script on the phone with the values, once Start is enabled for it (a
        /// script that ended shows as stopped on the next LogUpdater tick); its process id and
        /// arguments.
        /// </summary>
        private (int pid, string[] args) StartOn(FormHost host, string serial, string count, string mode)
        {
            // The phone is selected again on each poll, because Start stays disabled for a phone
            // whose script has ended until that end is noticed.
            Wait.Until(() =>
            {
                SelectPhone(host, serial);
                return host.Find<Button>("StartScriptButton").Enabled;
            });
            Choose(host, "echo");
            Fill(host, count, mode);
            // The count taken before the click lets Started recognise the new pid line even when
            // earlier starts exist.
            int before = Starts(serial);
            host.Click(host.Find<Button>("StartScriptButton"));
            return Started(serial, before);
        }

        private int Starts(string serial) => File.ReadAllLines(folder.LogFile).Count(line => line.StartsWith(serial + " pid="));

        /// <summary>
        /// Waits for the next start of the script for the phone; its process id and arguments.
        /// </summary>
        private (int pid, string[] args) Started(string serial, int startsBefore)
        {
            string[] lines = null;
            Wait.Until(() => (lines = File.ReadAllLines(folder.LogFile)).Count(line => line.StartsWith(serial + " pid=")) > startsBefore
                && lines.Length > Array.FindLastIndex(lines, line => line.StartsWith(serial + " pid=")) + 9);
            int at = Array.FindLastIndex(lines, line => line.StartsWith(serial + " pid="));
            // The line "SERIAL pid=ID" split on '=' yields ID at index 1; the serial itself has no
            // '='.
            return (int.Parse(lines[at].Split('=')[1]), lines.Skip(at + 1).Take(9).ToArray());
        }

        /// <summary>
        /// True while the process exists and is not a zombie that waits to be reaped.
        /// </summary>
        private static bool Runs(int pid)
        {
            try
            {
                // In /proc/PID/stat the state letter follows the ')' that closes the command name,
                // as in "1234 (run.exe) Z ...". A missing folder throws an IOException subclass,
                // which means the process is gone.
                return File.ReadAllText($"/proc/{pid}/stat").Split(')')[1].Trim()[0] != 'Z';
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Picks the file in the Browse dialog of the path entry, as a user would.
        /// </summary>
        private static void Browse(FormHost host, string file)
        {
            // Mono's dialog opens in the folder it last used, here an earlier test's deleted one,
            // and then falls back to the desktop folder, warning first if that is missing too.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            // The dialog is handled from another task, because the Browse click below blocks
            // inside Invoke until the modal dialog closes.
            Task pick = Task.Run(() =>
            {
                // A second open form means the dialog is showing.
                Wait.Until(() => Application.OpenForms.Count > 1);
                Form dialog = Application.OpenForms.Cast<Form>().First(form => form != host.Form);
                dialog.Invoke(new Action(() =>
                {
                    // The file name box is taken to be the first plain ComboBox, not a subclass,
                    // whose style is DropDown.
                    FormHost.All(dialog).OfType<ComboBox>()
                        .First(box => box.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                    ((Button)dialog.AcceptButton).PerformClick();
                }));
            });
            host.Click(Field<Button>(host, "-input="));
            // The click has returned once the dialog has closed; waiting on the task also surfaces
            // any exception thrown in it.
            pick.Wait();
        }

        [Fact]
        public void ChoosingAScriptShowsItsManifestAndAControlPerEntry()
        {
            using (var host = new FormHost())
            {
                // Each folder under scripts appears as one script.
                Assert.Equal(new object[] { "echo", "empty" }, host.Run(() => host.Find<ComboBox>("ScriptListBox").Items.Cast<object>().OrderBy(s => s).ToArray()));
                Choose(host, "empty");
                // The empty script has no MANIFEST, and choosing it logs this error.
                Assert.Contains("Script's MANIFEST file not exist!", File.ReadAllText(folder.LogFile));
                Choose(host, "echo");
                Assert.StartsWith("Test script: writes its arguments", host.Text("InfoBox"));
                // A new field starts empty because smart input is off.
                Assert.Equal("", Field<TextBox>(host, "-count=5").Text);
                Assert.Equal(new object[] { "a", "b" }, host.Run(() => Field<ComboBox>(host, "mode=").Items.Cast<object>().ToArray()));
                // The -token=abc entry gets one text box and a Save button that share its tag.
                Assert.Single(host.Tagged<TextBox>("ScriptPage", "-token=abc"));
                Assert.Equal("Save", Field<Button>(host, "-token=abc").Text);
                Assert.Equal("Browse", Field<Button>(host, "-input=").Text);
                // The -speed=fast entry gets no control at all, yet it is still passed to the
                // script, as the expected arguments below show.
                Assert.Empty(host.Tagged<Control>("ScriptPage", "-speed=fast"));
            }
        }

        [Fact]
        public void StartGivesTheScriptEveryValueAndItsResultShows()
        {
            using (var host = new FormHost())
            {
                SelectPhone(host, Pixel);
                Choose(host, "echo");
                host.Run(() => Field<TextBox>(host, "-token=abc").Text = "xyz");
                host.Click(Field<Button>(host, "-token=abc"));
                Assert.Equal("xyz", File.ReadAllText(folder.Root + "/Temp/" + Pixel + "--token=abc"));
                string picked = folder.Root + "/res/androidimg.png";
                Browse(host, picked);
                var (pid, args) = StartOn(host, Pixel, "7", "b");
                // Arguments come in manifest order after the four fixed ones. The saved value xyz
                // replaces the entry's token, Browse supplies the picked path, and -speed=fast
                // passes through unchanged.
                Assert.Equal(new[]
                {
                    "-adb=" + folder.Root + "/adb.exe", "-logs=" + folder.LogFile, "-serial=" + Pixel, "-results=" + folder.ResultFile,
                    "-count=7", "mode=b", "-token=xyz", "-input=" + picked, "-speed=fast",
                }, args);
                // The script's "[res1]SERIAL done" line shows in the first result tab.
                Wait.Until(() => host.Text("ResBox1").Contains(Pixel + " done"));
                // The script is ended here so it does not outlive this test.
                ProgramFolder.Run("kill", pid.ToString());
            }
        }

        [Fact]
        public void StartRefusesNoScriptAndEmptyFields()
        {
            using (var host = new FormHost())
            {
                // With no script chosen, Start logs an error and starts nothing.
                host.Click(host.Find<Button>("StartScriptButton"));
                Assert.Contains("Script path incorrect!", File.ReadAllText(folder.LogFile));
                Choose(host, "echo");
                Fill(host, "", "a");
                // Starts on both phones are summed, since a refused start must start nothing on
                // any phone.
                int before = Starts(Pixel) + Starts(Galaxy);
                host.Click(host.Find<Button>("StartScriptButton"));
                Assert.Contains("Fill all fields!", File.ReadAllText(folder.LogFile));
                // This gives a start that should not happen time to write its pid line before the
                // count is checked.
                Thread.Sleep(1000);
                Assert.Equal(before, Starts(Pixel) + Starts(Galaxy));
            }
        }

        [Fact]
        public void AllDevicesStartsTheScriptOncePerPhoneAndStopEndsEveryOne()
        {
            using (var host = new FormHost())
            {
                Choose(host, "echo");
                Fill(host, "3", "a");
                // With all devices checked, one start runs the script once on each listed phone.
                host.Run(() => host.Find<CheckBox>("AllDeviceScriptBox").Checked = true);
                int pixelBefore = Starts(Pixel), galaxyBefore = Starts(Galaxy);
                host.Click(host.Find<Button>("StartScriptButton"));
                var pixel = Started(Pixel, pixelBefore);
                var galaxy = Started(Galaxy, galaxyBefore);
                Assert.Contains("-serial=" + Pixel, pixel.args);
                Assert.Contains("-serial=" + Galaxy, galaxy.args);
                Assert.Equal(pixelBefore + 1, Starts(Pixel));
                Assert.Equal(galaxyBefore + 1, Starts(Galaxy));
                // Only the Galaxy is selected, yet with all devices checked Stop must end both
                // phones' scripts.
                SelectPhone(host, Galaxy);
                host.Click(host.Find<Button>("StopScriptButton"));
                Wait.Until(() => !Runs(pixel.pid) && !Runs(galaxy.pid));
            }
        }

        [Fact]
        public void StopEndsTheSelectedPhonesScriptAndThenDoesNothing()
        {
            using (var host = new FormHost())
            {
                int pid = StartOn(host, Galaxy, "1", "a").pid;
                Assert.True(Runs(pid));
                SelectPhone(host, Galaxy);
                // Start is disabled while a script runs on the selected phone.
                Assert.False(host.Find<Button>("StartScriptButton").Enabled);
                host.Click(host.Find<Button>("StopScriptButton"));
                Wait.Until(() => !Runs(pid));
                // A second Stop, with nothing running on the phone, must have no effect.
                host.Click(host.Find<Button>("StopScriptButton"));
            }
        }

        [Fact]
        public void SelectingAPhoneAgainRestoresItsLastStartsValues()
        {
            using (var host = new FormHost())
            {
                // Two starts on the Pixel; the values of the later one must come back.
                ProgramFolder.Run("kill", StartOn(host, Pixel, "7", "a").pid.ToString());
                ProgramFolder.Run("kill", StartOn(host, Pixel, "8", "b").pid.ToString());
                SelectPhone(host, Galaxy);
                // The fields are filled differently for the Galaxy, so the restore cannot be
                // mistaken for the current text.
                Fill(host, "1", "a");
                SelectPhone(host, Pixel);
                Assert.Equal("8", Field<TextBox>(host, "-count=5").Text);
                Assert.Equal("b", Field<ComboBox>(host, "mode=").Text);
            }
        }

        [Fact]
        public void SmartInputBringsBackTheLastValuesOnlyWhileOn()
        {
            using (var host = new FormHost())
            {
                // Changing SmartInputBox writes the setting to smartinput.cfg at once.
                host.Run(() => host.Find<ComboBox>("SmartInputBox").SelectedItem = "true");
                Assert.Equal("true", File.ReadAllText(folder.Root + "/Temp/smartinput.cfg"));
                ProgramFolder.Run("kill", StartOn(host, Pixel, "7", "b").pid.ToString());
                // Switching to another script and back rebuilds the fields, which are then
                // prefilled from the values of the last start.
                Choose(host, "empty");
                Choose(host, "echo");
                Assert.Equal("7", Field<TextBox>(host, "-count=5").Text);
                Assert.Equal("b", Field<ComboBox>(host, "mode=").Text);

                host.Run(() => host.Find<ComboBox>("SmartInputBox").SelectedItem = "false");
                Assert.Equal("false", File.ReadAllText(folder.Root + "/Temp/smartinput.cfg"));
                Choose(host, "empty");
                Choose(host, "echo");
                // With smart input off the rebuilt field is empty, even though values were stored
                // while it was on.
                Assert.Equal("", Field<TextBox>(host, "-count=5").Text);
            }
        }
    }
}
