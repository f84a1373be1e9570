namespace AutoAndroid
{
    internal static class Program
    {
        /// <summary>
        /// Runs the main form. The working directory must be the program's folder, since every
        /// path the form uses is resolved against it.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.Run(new AutoAndroid());
        }
    }
}
