// Stand-in for scrcpy, which needs a real phone to mirror. It prints the arguments it got and
// opens a blank window titled with its --window-title value and --window-width wide.
using System;
using System.Windows.Forms;

namespace Scrcpy
{
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Console.WriteLine(string.Join(" ", args));
            var window = new Form { Text = "scrcpy" };
            foreach (string arg in args)
            {
                if (arg.StartsWith("--window-title="))
                {
                    window.Text = arg.Substring("--window-title=".Length);
                }
                if (arg.StartsWith("--window-width="))
                {
                    window.Width = int.Parse(arg.Substring("--window-width=".Length));
                }
            }
            Application.Run(window);
        }
    }
}
