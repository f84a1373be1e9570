/*
 * Checks start-up, device listing and selection, log and result display, update packages and the
 * clean-up on close, each against a real form in the shared program folder. The adb server test
 * kills the server, which drops the phones' connections, so it reconnects them at the end for the
 * tests that follow.
 */
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using AdvancedSharpAdbClient;

namespace AutoAndroid.Tests
{
    [Collection("program")]
    public class ProgramTests
    {
        private readonly ProgramFolder folder;

        public ProgramTests(ProgramFolder folder)
        {
            this.folder = folder;
        }

        [Fact]
        public void StartMakesTheFilesAndStartsTheAdbServer()
        {
            // Killing the server first means the assertion below holds only if the form started it
            // again.
            ProgramFolder.Run("adb", "kill-server");
            using (new FormHost())
            {
                Assert.True(File.Exists(folder.LogFile));
                Assert.True(File.Exists(folder.ResultFile));
                // At start the program writes "false" to smartinput.cfg, so smart input begins
                // switched off.
                Assert.Equal("false", File.ReadAllText(folder.Root + "/Temp/smartinput.cfg"));
                Assert.True(AdbServer.Instance.GetStatus().IsRunning);
                Assert.DoesNotContain("Can't start adb server!", File.ReadAllText(folder.LogFile));
            }
            // This restores the adb connections lost with the killed server.
            folder.ConnectPhones();
        }

        [Fact]
        public void EachPhoneGetsARowAndTheFirstIsSelected()
        {
            using (var host = new FormHost())
            {
                var pixel = host.Tagged<Button>("DeviceBox", "127.0.0.1:40011");
                var galaxy = host.Tagged<Button>("DeviceBox", "127.0.0.1:40012");
                Assert.Equal(2, pixel.Count);
                Assert.Contains(pixel, b => b.Text == "Pixel_5\r\n127.0.0.1:40011");
                Assert.Contains(galaxy, b => b.Text == "Galaxy_S10\r\n127.0.0.1:40012");
                // The filter list holds an empty entry plus one entry per serial; it is sorted
                // because the order is not fixed.
                Assert.Equal(new object[] { "", "127.0.0.1:40011", "127.0.0.1:40012" }, host.Run(() => host.Find<ComboBox>("logFilterBox").Items.Cast<object>().OrderBy(s => s).ToArray()));
                Button first = host.Run(() => host.Find<Control>("DeviceBox").Controls.OfType<Panel>().First().Controls.OfType<Button>().Last());
                // ControlDark marks the selected row, so the first row starts out selected.
                Assert.Equal(SystemColors.ControlDark, first.BackColor);
            }
        }

        [Fact]
        public void SelectingAPhoneHighlightsItAndEnablesStart()
        {
            using (var host = new FormHost())
            {
                Button pixel = host.Tagged<Button>("DeviceBox", "127.0.0.1:40011").Single(b => b.Text != "");
                Button galaxy = host.Tagged<Button>("DeviceBox", "127.0.0.1:40012").Single(b => b.Text != "");
                host.Click(galaxy);
                Assert.Equal(SystemColors.ControlDark, galaxy.BackColor);
                // The previously selected phone goes back to the plain Control color.
                Assert.Equal(SystemColors.Control, pixel.BackColor);
                Assert.True(host.Find<Button>("StartScriptButton").Enabled);
                // Stop stays disabled because nothing runs on the newly selected phone.
                Assert.False(host.Find<Button>("StopScriptButton").Enabled);
            }
        }

        [Fact]
        public void LogLinesShowLiveAndTheFilterKeepsOnePhone()
        {
            using (var host = new FormHost())
            {
                // Log lines begin with a serial, and appending them to the log file is enough for
                // the form to show them.
                File.AppendAllText(folder.LogFile, "127.0.0.1:40011 log line one\r\n127.0.0.1:40012 log line two\r\n");
                Wait.Until(() => host.Text("logoutBox").Contains("127.0.0.1:40012 log line two"));
                host.Run(() => host.Find<ComboBox>("logFilterBox").Text = "127.0.0.1:40011");
                host.Click(host.Find<Button>("logFilterButton"));
                Assert.Contains("127.0.0.1:40011 log line one", host.Text("logoutBox"));
                // The filter keeps only lines containing the chosen serial, so the other phone's
                // line disappears.
                Assert.DoesNotContain("127.0.0.1:40012", host.Text("logoutBox"));
            }
        }

        [Fact]
        public void TaggedResultLinesShowInTheirTab()
        {
            using (var host = new FormHost())
            {
                // This writes a result for tab 2. The tab shows it after "AutoAndroid: " with the
                // [res2] tag removed, and the other tabs do not show it.
                AutoAndroid.resout(2, folder.ResultFile, "second tab");
                Wait.Until(() => host.Text("ResBox2").Contains("AutoAndroid: second tab"));
                Assert.DoesNotContain("[res2]", host.Text("ResBox2"));
                Assert.DoesNotContain("second tab", host.Text("ResBox1"));
            }
        }

        [Fact]
        public void AnUpdatePackageInTempIsAppliedAtStart()
        {
            // The package must exist before the form is created, because it is applied at start.
            string package = folder.Root + "/Temp/update.zip";
            using (ZipArchive zip = ZipFile.Open(package, ZipArchiveMode.Create))
            {
                // The entry's path is relative, so it is unpacked to res/extra.txt under Root.
                using (var writer = new StreamWriter(zip.CreateEntry("res/extra.txt").Open()))
                {
                    writer.Write("new");
                }
            }
            using (new FormHost())
            {
                Assert.Equal("new", File.ReadAllText(folder.Root + "/res/extra.txt"));
                // The package is deleted once it has been unpacked.
                Assert.False(File.Exists(package));
            }
        }

        [Fact]
        public void ClosingEmptiesTemp()
        {
            using (var host = new FormHost())
            {
                // A file that appears in Temp while the program runs must also be removed on
                // close.
                File.WriteAllText(folder.Root + "/Temp/left.txt", "x");
                host.Run(() => host.Form.Close());
            }
            // Dispose skips Close for the already closed form and waits for its thread, so the
            // clean-up is finished here.
            Assert.Empty(Directory.GetFiles(folder.Root + "/Temp"));
        }
    }
}
