/*
 * Writes the Smart Input choice, "true" or "false", to Temp/smartinput.cfg: "false" when
 * constructed, and rewritten whenever the combo box selection changes.
 */
using System.IO;

namespace AutoAndroid
{
    /// <summary>
    /// It's a settings' class.
    /// </summary>
    class Settings
    {


        public Settings(ComboBox smartInput)
        {
            smartInput.SelectedIndex = 1;
            SmartInput(false);
            smartInput.SelectedIndexChanged += (sender, e) => SmartInput(smartInput.Text == "true");
        }

        public void SmartInput(bool status)
        {
            string text = status ? "true" : "false";
            File.WriteAllText(@"Temp/smartinput.cfg", text);
        }
    }
}
