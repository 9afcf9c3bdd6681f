// Stand-in for I2 Localization's LocalizationManager: languages and translations read from Data/terms.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static bool loaded = false;
        static List<string> languages = new List<string>();
        static Dictionary<string, string> codes = new Dictionary<string, string>();
        static Dictionary<string, Dictionary<string, string>> terms = new Dictionary<string, Dictionary<string, string>>();
        static string language = string.Empty;
        static string code = null;

        /// <summary>A language name from the terms file; other names are ignored.</summary>
        public static string CurrentLanguage
        {
            get
            {
                Load();
                return language;
            }
            set
            {
                Load();
                if (languages.Count == 0)
                {
                    language = value;
                    return;
                }
                foreach (string name in languages)
                {
                    if (string.Equals(name, value, StringComparison.OrdinalIgnoreCase))
                    {
                        language = name;
                        code = codes[name];
                        return;
                    }
                }
            }
        }

        /// <summary>A language code from the terms file; other codes are ignored.</summary>
        public static string CurrentLanguageCode
        {
            get
            {
                Load();
                return code;
            }
            set
            {
                Load();
                if (languages.Count == 0)
                {
                    code = value;
                    return;
                }
                foreach (string name in languages)
                {
                    if (string.Equals(codes[name], value, StringComparison.OrdinalIgnoreCase))
                    {
                        language = name;
                        code = codes[name];
                        return;
                    }
                }
            }
        }

        public static bool IsRight2Left
        {
            get
            {
                string c = CurrentLanguageCode;
                return c != null && (c.StartsWith("ar") || c.StartsWith("he") || c.StartsWith("fa") || c.StartsWith("ur"));
            }
        }

        /// <summary>The term's text in the current language, or the term itself when it has none.</summary>
        public static string GetTermTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true)
        {
            Load();
            Dictionary<string, string> texts;
            string text;
            if (Term != null && code != null && terms.TryGetValue(Term, out texts) && texts.TryGetValue(code, out text) && !string.IsNullOrEmpty(text))
                return text;
            return Term;
        }

        /// <summary>Reads { "languages": { name: code }, "terms": { term: { code: text } } }.</summary>
        static void Load()
        {
            if (loaded)
                return;
            loaded = true;
            string path = Path.Combine(AppContext.BaseDirectory, "Data", "terms.json");
            if (!File.Exists(path))
                return;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonProperty lang in doc.RootElement.GetProperty("languages").EnumerateObject())
                {
                    languages.Add(lang.Name);
                    codes[lang.Name] = lang.Value.GetString();
                }
                foreach (JsonProperty term in doc.RootElement.GetProperty("terms").EnumerateObject())
                {
                    Dictionary<string, string> texts = new Dictionary<string, string>();
                    foreach (JsonProperty text in term.Value.EnumerateObject())
                        texts[text.Name] = text.Value.GetString();
                    terms[term.Name] = texts;
                }
            }
            if (languages.Count > 0)
            {
                // As the plug-in starts: in the device's language when the terms have it, else the first.
                string device = UnityEngine.Application.systemLanguage.ToString();
                language = languages.Find(name => string.Equals(name, device, StringComparison.OrdinalIgnoreCase)) ?? languages[0];
                code = codes[language];
            }
        }
    }
}
