namespace AutoAndroid
{
    /// <summary>
    /// Remembers the values last used for each manifest name during this run, so that new fields
    /// with the same name are prefilled. It works while Temp/smartinput.cfg, which Settings
    /// writes, says "true".
    /// </summary>
    internal static class SmartInput
    {
        private static Dictionary<string, string> values = new Dictionary<string, string>();

        /// <summary>
        /// followSetting true: on or off as Temp/smartinput.cfg says; false: off.
        /// </summary>
        private static bool IsOn(bool followSetting)
        {
            return followSetting && File.ReadAllText(@"Temp/smartinput.cfg") == "true";
        }

        public static void AddValue(bool followSetting, string name, string value)
        {
            if (IsOn(followSetting))
            {
                values[name] = value;
            }
        }

        /// <summary>
        /// The last value kept for the name, "" for none.
        /// </summary>
        public static string GetValue(bool followSetting, string name)
        {
            return IsOn(followSetting) && values.ContainsKey(name) ? values[name] : "";
        }
    }
}
