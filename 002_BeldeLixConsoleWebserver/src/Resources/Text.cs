using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BeldeLix.Console.Resources.Texts
{
    public interface IText
    {
        string GetText(string pKey);
    }

    /// <summary>
    /// The console's texts in one language, read from a file of key=value lines (UTF-8); an
    /// unknown key gives the key itself.
    /// Textes de la console dans une langue.
    /// </summary>
    public class CText : IText
    {
        private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

        public CText(string pFile)
        {
            foreach (string line in File.ReadAllLines(pFile, Encoding.UTF8))
            {
                int pos = line.IndexOf('=');
                if (pos > 0)
                {
                    _texts[line.Substring(0, pos).Trim()] = line.Substring(pos + 1).Trim();
                }
            }
        }

        public string GetText(string pKey)
        {
            return _texts.TryGetValue(pKey, out string text) ? text : pKey;
        }
    }
}
