using System;
using System.Collections.Generic;
using System.IO;
using BeldeLix.Console.Traces;

namespace BeldeLix.Console.Resources.Configuration
{
    /// <summary>
    /// The console's settings, read from an ini file of key=value lines ('#' starts a comment).
    /// Paths are taken relative to the ini file's folder (RootDir).
    /// Keys: language (texts file), userdir (saved data, default ~/.beldelix), adxadmin.dir
    /// (admin server stand-in's folder), trace (on: debug lines on the error output).
    /// Configuration de la console, lue dans un fichier ini.
    /// </summary>
    public class Config
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public Config(string pIniFile)
        {
            IniFile = Path.GetFullPath(pIniFile);
            RootDir = Path.GetDirectoryName(IniFile);
            foreach (string line in File.ReadAllLines(IniFile))
            {
                int pos = line.IndexOf('=');
                if (pos > 0 && !line.TrimStart().StartsWith("#"))
                {
                    _values[line.Substring(0, pos).Trim()] = line.Substring(pos + 1).Trim();
                }
            }
            MODULETRACE = new CTrace(GetValue("trace") == "on");
        }

        /// <summary>Line break of the local platform.</summary>
        public static string LocalPlatformBr => Environment.NewLine;

        public string IniFile { get; }

        public string RootDir { get; }

        public ITrace MODULETRACE { get; }

        public string Language => GetValue("language") ?? "en";

        /// <summary>Folder of the user's data: saved web servers, solutions file.</summary>
        public string UserDir => GetPath("userdir") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".beldelix");

        /// <summary>The value of a key, or null when absent or empty.</summary>
        public string GetValue(string pKey)
        {
            return _values.TryGetValue(pKey, out string value) && value != "" ? value : null;
        }

        /// <summary>The value of a key as a full path, relative to RootDir.</summary>
        public string GetPath(string pKey)
        {
            string value = GetValue(pKey);
            return value == null ? null : Path.GetFullPath(Path.Combine(RootDir, value));
        }
    }
}
