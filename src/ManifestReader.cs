/*
 * Parses a script's MANIFEST into three index-aligned lists of names, types and choice options,
 * and keeps the whole text for the info box. getArgs turns these entries, together with the form's
 * fields and the Temp value files, into the script's command line.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace AutoAndroid
{
    /// <summary>
    /// Selected script's Read METADATA and return Info.
    /// </summary>

    class ManifestReader
    {
        private string _getInfo;
        private List<string> _names = new List<string>();
        private List<string> _types = new List<string>();
        private List<string[]> _choices = new List<string[]>();
        public string GetInfo { get => _getInfo; set => _getInfo = value; }
        public List<string> Names { get => _names; set => _names = value; }
        public List<string> Types { get => _types; set => _types = value; }
        public List<string[]> Choices { get => _choices; set => _choices = value; }

        /// <summary>
        /// Read MANIFEST from any file.
        /// </summary>
        public ManifestReader(string path)
        {

            // GetInfo ends up holding the text with the start marker removed and its last
            // character cut, which is what the info box shows.
            _getInfo = File.ReadAllText(path);
            _getInfo = _getInfo.Replace("@AutoAndroidStart{", "");
            _getInfo = _getInfo.Substring(0, _getInfo.Length - 1);
            _names = _getInfo.Split(";").ToList();
            for (int i = 0; i < _names.Count; i++)
            {
                if (_names[i] == "")
                {
                    _names.RemoveAt(i);
                    i--;
                }
            }
            // Drops the first piece, the text before the first semicolon, once the empty pieces
            // are gone.
            _names.RemoveAt(0);
            foreach (var item in _names.ToList())
            {
                // Example: "-speed={choice[1,2]}" gives the type "choice" with options 1 and 2 and
                // the name "-speed="; any text after the closing brace is appended to the name.
                _types.Add(item.Split("{")[1].Split("}")[0]);
                _names[_names.IndexOf(item)] = item.Split("{")[0] + item.Split("{")[1].Split("}")[1];
                if (_types[_types.Count-1].Contains("choice["))
                {
                    var choices = _types[_types.Count-1].Split("[")[1].Split("]")[0].Split(",");
                    _choices.Add(choices);
                    _types[_types.Count - 1] = "choice";
                }
                else
                {
                    if (_types[_types.Count - 1].Contains("changeable"))
                    {
                        _types[_types.Count - 1] = "changeable";
                    }
                    // Every other type gets an empty option array, so Choices stays aligned with
                    // Types; a type containing changeable is cut down to that word.
                    _choices.Add(new string[0]);
                }
            }

        }
        public string[] getArgs(string adbpath, string serial, string logpath, string resultpath, List<System.Windows.Forms.TextBox> ScriptTextboxes, List<System.Windows.Forms.ComboBox> ScriptComboboxes, List<string> scriptFilePath)
        {
            // The first four arguments are fixed: adb path, log path, serial and result path. Then
            // there is one argument per manifest entry, in manifest order.
            string[] args =new string[4+Names.Count];
            args[0] = "-adb=" + adbpath;
            args[1] = "-logs=" + logpath;
            args[2] = "-serial="+serial;
            args[3] = "-results=" + resultpath;
            for (int i =0; i < Names.Count; i++)
            {
                bool isTextBox = false;
                foreach (var textarea in ScriptTextboxes)
                {
                    if ((string)textarea.Tag == Names[i])
                    {
                        // Only the part of the name before the first = is kept, so "-speed=" with
                        // the text 5 gives "-speed=5".
                        args[4+i] = Names[i].Split("=")[0] + "=" + textarea.Text;
                        isTextBox = true;
                    }
                }
                bool isCombo =false;
                foreach (var combobox in ScriptComboboxes)
                {
                    if ((string)combobox.Tag == Names[i])
                    {
                        args[4 + i] = Names[i].Split("=")[0] + "=" + combobox.Text;
                        isCombo= true;
                    }
                }
                if (!isTextBox && !isCombo )
                {
                    args[4 + i] = Names[i] ;
                    foreach (var file in scriptFilePath)
                    {
                        if (file.Contains(Names[i].Split("=")[0]))
                        {
                            args[4 + i] =Names[i].Split("=")[0] +"="+  File.ReadAllText( file);
                            break;
                        }
                    }
                }
            }


                return args;
        }
    }
}
