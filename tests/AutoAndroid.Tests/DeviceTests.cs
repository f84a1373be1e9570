/*
 * Drives a real form through FormHost against the two phones of the shared ProgramFolder fixture,
 * covering the mirror button, device listing, text typing and the Appium session. Controls are
 * found by the serial in their Tag, and outcomes are polled with Wait.Until because they appear in
 * other processes or on other threads after the click returns.
 */
using System;
using System.IO;
using System.Linq;

namespace AutoAndroid.Tests
{
    [Collection("program")]
    public class DeviceTests
    {
        private readonly ProgramFolder folder;

        public DeviceTests(ProgramFolder folder)
        {
            this.folder = folder;
        }

        [Fact]
        public void TheMirrorButtonStartsScrcpyForItsPhoneAndASecondClickReplacesIt()
        {
            using (var host = new FormHost())
            {
                // Each phone row holds two buttons tagged with its serial: the mirror button has
                // empty text, and the select button shows the model and serial.
                Button mirror = host.Tagged<Button>("DeviceBox", "127.0.0.1:40012").Single(b => b.Text == "");
                host.Click(mirror);
                string expected = "scrcpy.exe -s 127.0.0.1:40012 --window-title=127.0.0.1:40012 --window-width=300";
                // The full command line, window title and width included, is matched against
                // /proc, so exactly one scrcpy for this phone must be running.
                Wait.Until(() => ProgramFolder.Processes(expected).Count == 1);
                int first = ProgramFolder.Processes(expected).Keys.Single();
                host.Click(mirror);
                // While two matching processes run, SingleOrDefault throws. So this passes only
                // once a single process is left and its id differs from the first, meaning the old
                // scrcpy was ended and a new one started.
                Wait.Until(() => ProgramFolder.Processes(expected).Keys.SingleOrDefault() is int id && id != first);
                // Only the clicked phone gets a mirror; the other phone must have none.
                Assert.Empty(ProgramFolder.Processes("scrcpy.exe -s 127.0.0.1:40011"));
                ProgramFolder.Kill("scrcpy.exe");
            }
        }

        [Fact]
        public void APhoneConnectedLaterIsListedOnTheNextDeviceUpdaterTick()
        {
            using (var host = new FormHost())
            using (var third = new Phone(40013, "Moto_G", "rhode"))
            {
                ProgramFolder.Run("adb", "connect", third.Serial);
                // This waits 40 seconds instead of the default 20, so that the periodic device
                // refresh has time to list the new phone.
                Wait.Until(() => host.Tagged<Button>("DeviceBox", third.Serial).Any(b => b.Text == "Moto_G\r\n" + third.Serial), 40);
                // The refresh must not add duplicates: each existing phone still has exactly its
                // two buttons.
                Assert.Equal(2, host.Tagged<Button>("DeviceBox", "127.0.0.1:40011").Count);
                Assert.Equal(2, host.Tagged<Button>("DeviceBox", "127.0.0.1:40012").Count);
                ProgramFolder.Run("adb", "disconnect", third.Serial);
            }
        }

        [Fact]
        public void TextIsTypedOnTheSelectedPhoneAsUtf16CodeUnits()
        {
            using (var host = new FormHost())
            {
                Phone galaxy = folder.Phones[1];
                host.Click(host.Tagged<Button>("DeviceBox", galaxy.Serial).Single(b => b.Text != ""));
                host.Run(() => host.Form.sendUnicodeString("Hi"));
                // 'H' is the UTF-16 code unit 72 and 'i' is 105, and each is followed by a comma.
                // Commands is filled by the output-reading thread, so it is read under its lock.
                Wait.Until(() => { lock (galaxy.Commands) { return galaxy.Commands.Contains("shell:am broadcast -a ADB_INPUT_CHARS --eia chars '72,105,'"); } });
            }
        }

        [Fact]
        public void AppiumSessionAsksForDeviceNameHui()
        {
            // This points the Appium binary at main.js in the test assembly's folder.
            Environment.SetEnvironmentVariable("APPIUM_BINARY_PATH", ProgramFolder.Bin + "main.js");
            try
            {
                AutoAndroid.Appiumtest();
                // The session request is expected as appium-session.json in the working directory,
                // which is the fixture's Root.
                Assert.Contains("\"appium:devicename\":\"hui\"", File.ReadAllText(folder.Root + "/appium-session.json"));
            }
            finally
            {
                // Whatever the assertion's outcome, this ends every process whose command line
                // holds the main.js path.
                ProgramFolder.Kill(ProgramFolder.Bin + "main.js");
            }
        }
    }
}
