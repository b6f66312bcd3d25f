using System.Collections.Generic;
using System.Text;

namespace DG.Resources
{
    /// <summary>The kinds of localized strings.</summary>
    public enum Ops
    {
        Labels
    }

    /// <summary>
    /// Localized strings by key. Only the neutral language (English) is present: the texts of the
    /// message keys the code names, and of each key made from a text by ConvertStringToLocalizationKey.
    /// </summary>
    public static class Strings
    {
        private static readonly Dictionary<string, string> _neutral = new Dictionary<string, string>
        {
            { "FilenameExtensionMstrIsNotASupportedExtensionTheFollowingExtensionsAreSupportedMstr", "The file name extension {0} is not a supported extension. The following extensions are supported: {1}" }
        };

        /// <summary>The key of a text: its words capitalized and joined ("Open invoices" gives "OpenInvoices").</summary>
        public static string ConvertStringToLocalizationKey(string text)
        {
            StringBuilder key = new StringBuilder();
            bool wordStart = true;
            foreach (char c in text ?? "")
            {
                if (char.IsLetterOrDigit(c))
                    key.Append(wordStart ? char.ToUpperInvariant(c) : c);
                wordStart = !char.IsLetterOrDigit(c);
            }
            lock (_neutral)
            {
                if (!_neutral.ContainsKey(key.ToString()))
                    _neutral[key.ToString()] = text;
            }
            return key.ToString();
        }

        /// <summary>The text of a key in a section; the key itself when no text is known.</summary>
        public static string StringGet(string section, string key, Ops ops)
        {
            lock (_neutral)
            {
                string text;
                return _neutral.TryGetValue(key, out text) ? text : key;
            }
        }

        /// <summary>The text of a message key with its placeholders filled in order.</summary>
        public static string MessageStringGet(string section, string key, params object[] args)
        {
            return string.Format(StringGet(section, key, Ops.Labels), args);
        }
    }
}
