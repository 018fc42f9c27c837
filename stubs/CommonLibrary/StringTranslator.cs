// Stands in for CommonLibrary's StringTranslator, which can't be had: written from its callers in src/.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using CommonLibrary.BaseClasses;

namespace CommonLibrary.Components.Steps
{
    /// <summary>
    /// Translates the program's English texts with Languages/&lt;language&gt;.txt beside the exe:
    /// a line each, the English text and its translation separated by a tab.
    /// </summary>
    public static class StringTranslator
    {
        public const string English = "English";

        private static Dictionary<string, string> texts;

        public static string LanguagesFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Languages"); }
        }

        /// <summary>
        /// The language chosen in LanguageForm; setting it saves it for later runs.
        /// </summary>
        public static string Language
        {
            get { return LanguageSettings.GetSettings().Language; }
            set
            {
                LanguageSettings.GetSettings().Language = value;
                LanguageSettings.GetSettings().Save();
                texts = null;
            }
        }

        public static string Translate(string text)
        {
            if (texts == null)
            {
                texts = Load(Path.Combine(LanguagesFolder, Language + ".txt"));
            }
            string translation;
            return texts.TryGetValue(text, out translation) ? translation : text;
        }

        private static Dictionary<string, string> Load(string path)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0)
                    {
                        result[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                }
            }
            return result;
        }
    }

    public class LanguageSettings : BaseSettings<LanguageSettings>
    {
        [DefaultValue(StringTranslator.English)]
        public string Language { get; set; }

        public LanguageSettings()
            : base(string.Empty)
        {
        }
    }
}
