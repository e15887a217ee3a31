using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using BeldeLix.Console.Resources.Configuration;
using BeldeLix.Console.Resources.Help;
using BeldeLix.Console.Resources.Texts;

namespace BeldeLix.Console.Resources
{
    public enum ResourceTypes
    {
        /// <summary>An icon of resources/icons.</summary>
        CDB_ICON,
        /// <summary>A help file of resources/help.</summary>
        CDB_FILE
    }

    /// <summary>
    /// The console's resources, in the resources folder beside the program: texts,
    /// icons and help files. A missing resource gives null.
    /// Ressources de la console.
    /// </summary>
    public static class ResourceHelper
    {
        private static readonly Dictionary<string, Icon> _icons = new Dictionary<string, Icon>();

        public static string ResourcesDir => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "resources");

        public static IText GetText(Config pConfig)
        {
            return new CText(Path.Combine(ResourcesDir, "texts", pConfig.Language + ".txt"));
        }

        public static object GetResource(ResourceTypes pType, string pName, Config pConfig)
        {
            if (pType == ResourceTypes.CDB_FILE)
            {
                string helpFile = Path.Combine(ResourcesDir, "help", pName);
                return File.Exists(helpFile) ? new HelpObject(helpFile) : null;
            }
            string iconFile = Path.Combine(ResourcesDir, "icons", pName);
            lock (_icons)
            {
                if (!_icons.TryGetValue(iconFile, out Icon icon))
                {
                    icon = File.Exists(iconFile) ? new Icon(iconFile) : null;
                    _icons[iconFile] = icon;
                }
                return icon;
            }
        }
    }
}
