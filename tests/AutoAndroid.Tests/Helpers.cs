/*
 * Shared fixtures for the tests. ProgramFolder builds a temporary program folder once per test
 * collection, starts two Phone processes and connects adb to them. FormHost runs the form on its
 * own STA thread and routes every control access through Invoke, and Wait polls a condition with a
 * deadline. ProgramFolder also finds and kills processes by scanning /proc command lines, which
 * the tests use to observe scrcpy and script processes. The working directory and PATH are
 * process-wide, so all test classes join the one "program" collection, which keeps them from
 * running in parallel against the folder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace AutoAndroid.Tests
{
    /// <summary>
    /// Lays out the program's folder as the start command does (res/, scripts/, logs/, Temp/,
    /// adb.exe, scrcpy.exe on PATH), makes it the working directory, and starts two stand-in
    /// phones that adb connects to.
    /// </summary>
    public sealed class ProgramFolder : IDisposable
    {
        /// <summary>
        /// The test assembly's folder, ending in a slash so that Bin + file names a file in it.
        /// </summary>
        public static readonly string Bin = Path.GetDirectoryName(typeof(ProgramFolder).Assembly.Location) + "/";
        /// <summary>
        /// Each fixture gets its own folder under the temp path; the GUID is formatted without
        /// hyphens.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "AutoAndroid-" + Guid.NewGuid().ToString("N"));
        public readonly Phone[] Phones;

        public ProgramFolder()
        {
            foreach (string folder in new[] { "res", "logs", "Temp", "scripts/echo", "scripts/empty" })
            {
                Directory.CreateDirectory(Path.Combine(Root, folder));
            }
            // Files keep their relative paths, so res/androidimg.png in Bin becomes
            // res/androidimg.png in Root.
            foreach (string file in new[] { "res/androidimg.png", "res/androidoffimg.png", "scripts/echo/MANIFEST", "scripts/echo/run.exe", "scrcpy.exe" })
            {
                File.Copy(Path.Combine(Bin, file), Path.Combine(Root, file));
            }
            // This marks the script and scrcpy.exe executable so the program can start them
            // directly.
            Run("chmod", "+x", Root + "/scripts/echo/run.exe", Root + "/scrcpy.exe");
            // adb.exe in Root is a symbolic link to the system adb, so the path the program passes
            // to scripts resolves to a working adb.
            Run("ln", "-s", "/usr/bin/adb", Root + "/adb.exe");
            // This must happen before any form is created, because the form resolves every path
            // against the working directory.
            Environment.CurrentDirectory = Root;
            // Prepending Root lets the program and tests start scrcpy.exe by name; the ':'
            // separator is the Linux one.
            Environment.SetEnvironmentVariable("PATH", Root + ":" + Environment.GetEnvironmentVariable("PATH"));
            Phones = new[] { new Phone(40011, "Pixel_5", "redfin"), new Phone(40012, "Galaxy_S10", "beyond1") };
            ConnectPhones();
        }

        /// <summary>
        /// This is public because a test that kills the adb server drops these connections and must
        /// reconnect afterwards.
        /// </summary>
        public void ConnectPhones()
        {
            foreach (Phone phone in Phones)
            {
                Run("adb", "connect", phone.Serial);
            }
        }

        /// <summary>
        /// Single throws unless exactly one log file and one results file exist, so these fail
        /// loudly if the program made none or several.
        /// </summary>
        public string LogFile => Directory.GetFiles(Root + "/logs", "log*").Single();
        public string ResultFile => Directory.GetFiles(Root + "/logs", "results*").Single();

        /// <summary>
        /// The arguments are joined with spaces, so no argument may contain one. Output is read to
        /// the end before WaitForExit so that a full pipe cannot block the child.
        /// </summary>
        public static string Run(string program, params string[] args)
        {
            var start = new ProcessStartInfo(program, string.Join(" ", args)) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// Command lines of the running processes that contain the text, read from /proc, with
        /// their process ids.
        /// </summary>
        public static Dictionary<int, string> Processes(string text)
        {
            var found = new Dictionary<int, string>();
            foreach (string folder in Directory.GetDirectories("/proc"))
            {
                try
                {
                    // In cmdline the arguments are separated by NUL bytes; turning them into
                    // spaces lets text be matched as an ordinary command line.
                    string line = File.ReadAllText(folder + "/cmdline").Replace('\0', ' ').Trim();
                    // This skips non-numeric /proc entries, and skips this process so a search
                    // text never matches the tests themselves.
                    if (int.TryParse(Path.GetFileName(folder), out int id) && line.Contains(text) && id != Process.GetCurrentProcess().Id)
                    {
                        found[id] = line;
                    }
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            // Processes that exit or deny access between listing and reading are left out by the
            // empty catches above.
            return found;
        }

        public static void Kill(string commandLineText)
        {
            foreach (int id in Processes(commandLineText).Keys)
            {
                // This uses the kill command with its default signal, SIGTERM.
                Run("kill", id.ToString());
            }
        }

        public void Dispose()
        {
            foreach (Phone phone in Phones)
            {
                // The phone is disconnected from adb before its process is killed.
                Run("adb", "disconnect", phone.Serial);
                phone.Dispose();
            }
            // This ends leftover mirrors and any process whose command line contains Root, such as
            // scripts still running.
            Kill("scrcpy.exe");
            Kill(Root);
            // This leaves Root before deleting it, so the recursive delete does not remove the
            // current directory out from under the process.
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// This binds the collection name "program" to one ProgramFolder shared by every class that
    /// carries [Collection("program")].
    /// </summary>
    [CollectionDefinition("program")]
    public class ProgramCollection : ICollectionFixture<ProgramFolder>
    {
    }

    /// <summary>
    /// A stand-in phone on a loopback port; Commands holds every command it printed.
    /// </summary>
    public sealed class Phone : IDisposable
    {
        public readonly string Serial;
        public readonly List<string> Commands = new List<string>();
        private readonly Process process;

        public Phone(int port, string model, string product)
        {
            Serial = "127.0.0.1:" + port;
            // Phone.exe runs under mono with the port, model and product as its three arguments.
            process = Process.Start(new ProcessStartInfo("mono", $"{ProgramFolder.Bin}Phone.exe {port} {model} {product}") { UseShellExecute = false, RedirectStandardOutput = true });
            // Lines arrive on the output-reading thread, hence the lock; readers of Commands must
            // take it too. The first line is the listening message.
            process.OutputDataReceived += (sender, e) => { lock (Commands) { if (e.Data != null) Commands.Add(e.Data); } };
            process.BeginOutputReadLine();
            // The phone prints its first line only after its listener has started, so one line
            // means the port accepts connections.
            Wait.Until(() => Commands.Count > 0);
        }

        public void Dispose()
        {
            process.Kill();
            process.Dispose();
        }
    }

    /// <summary>
    /// Runs a real AutoAndroid form on its own UI thread, as Program.Main does, until it is
    /// closed. Its controls are reached by Name, as the designer names them.
    /// </summary>
    internal sealed class FormHost : IDisposable
    {
        public AutoAndroid Form;
        private readonly Thread thread;

        public FormHost()
        {
            var shown = new ManualResetEventSlim();
            thread = new Thread(() =>
            {
                // The form is created on this thread so that this thread owns its handle; Invoke
                // marshals calls here.
                Form = new AutoAndroid();
                Form.Shown += (sender, e) => shown.Set();
                Application.Run(Form);
            });
            // WinForms needs a single-threaded apartment, and it must be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Creation and showing can be slow, so this allows up to 60 seconds before failing the
            // test.
            Assert.True(shown.Wait(TimeSpan.FromSeconds(60)), "the form did not open");
        }

        /// <summary>
        /// Invoke runs the delegate on the form's thread and blocks the caller until it returns its
        /// result.
        /// </summary>
        public T Run<T>(Func<T> action) => (T)Form.Invoke(action);

        public void Run(Action action) => Form.Invoke(action);

        /// <summary>
        /// The search goes through all descendants, and Single requires exactly one control with
        /// the name.
        /// </summary>
        public T Find<T>(string name) where T : Control => Run(() => (T)Form.Controls.Find(name, true).Single());

        /// <summary>
        /// Controls of the type under the named one whose Tag is the given text.
        /// </summary>
        public List<T> Tagged<T>(string parent, string tag) where T : Control =>
            Run(() => All(Find<Control>(parent)).OfType<T>().Where(c => c.Tag?.ToString() == tag).ToList());

        /// <summary>
        /// This returns every control below the parent depth-first, each control followed by its
        /// own descendants.
        /// </summary>
        internal static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>
        /// The click handler runs on the UI thread; Click returns only after the handler finishes.
        /// </summary>
        public void Click(Button button) => Run(() => button.PerformClick());

        public string Text(string name) => Run(() => Find<Control>(name).Text);

        public void Dispose()
        {
            // A test may already have closed the form, and then Invoke could not be used.
            if (!Form.IsDisposed)
            {
                Run(() => Form.Close());
            }
            // Joining waits until Application.Run returns, so the form is fully gone before the
            // next test creates one.
            thread.Join();
        }
    }

    public static class Wait
    {
        public static void Until(Func<bool> condition, int seconds = 20)
        {
            // The default deadline is 20 seconds.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                // The condition is rechecked every 100 milliseconds, and the test fails once the
                // deadline has passed.
                Assert.True(DateTime.Now < end, "timed out waiting");
                Thread.Sleep(100);
            }
        }
    }
}
