using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Eplan.EplAddin.Addin1;

namespace Eplan.EplAddin.Language
{
    /// <summary>
    /// UI texts. The keys are the Chinese texts; other languages come from UILanguage.xml beside the
    /// add-in. A key with no entry shows the key itself, without its prefix (prefix.key).
    /// </summary>
    public class UILanguage
    {
        private static UILanguage instance;
        private readonly Dictionary<string, string> english = new Dictionary<string, string>();

        private UILanguage()
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(UILanguage).Assembly.Location), "Language", "UILanguage.xml");
            if (!File.Exists(file)) return;
            foreach (XElement area in XDocument.Load(file).Root.Elements("Area"))
            {
                foreach (XElement text in area.Elements("Text"))
                {
                    english[(string)area.Attribute("name") + "|" + (string)text.Attribute("key")] = (string)text.Attribute("en");
                }
            }
        }

        public static UILanguage GetUILanguage()
        {
            if (instance == null)
            {
                instance = new UILanguage();
            }
            return instance;
        }

        /// <summary>zh_CN or en_US, kept in the user settings.</summary>
        public string CurrentLanguage => NRYiTuSettings.Default.Language;

        public string this[string area, string key]
        {
            get
            {
                string text;
                if (CurrentLanguage == "en_US" && english.TryGetValue(area + "|" + key, out text) && !string.IsNullOrEmpty(text))
                {
                    return text;
                }
                return key.Substring(key.IndexOf('.') + 1);
            }
        }

        public UILanguageArea GetArea(string area)
        {
            return new UILanguageArea(this, area);
        }

        /// <summary>Switches between Chinese and English; the next start shows the other one.</summary>
        public void SwitchLanguage()
        {
            NRYiTuSettings.Default.Language = CurrentLanguage == "en_US" ? "zh_CN" : "en_US";
            NRYiTuSettings.Default.Save();
        }
    }

    public class UILanguageArea
    {
        private readonly UILanguage language;
        private readonly string area;
        private string prefix = "";

        public UILanguageArea(UILanguage language, string area)
        {
            this.language = language;
            this.area = area;
        }

        /// <summary>Keys are looked up as prefix.key until ClearPrefix.</summary>
        public void SetPrefix(string prefix)
        {
            this.prefix = prefix;
        }

        public void ClearPrefix()
        {
            prefix = "";
        }

        public string this[string key]
        {
            get
            {
                return language[area, prefix == "" ? key : prefix + "." + key];
            }
        }
    }
}
