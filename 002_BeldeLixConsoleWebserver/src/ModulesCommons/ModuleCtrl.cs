using System.Drawing;
using BeldeLix.Console.AdxComponents;
using BeldeLix.Console.Resources;
using BeldeLix.Console.Resources.Configuration;

namespace BeldeLix.Console.ModulesCommons
{
    public delegate CAdxSolutionList SolutionListDelegate();

    /// <summary>
    /// What the console hands to its modules: its solution list and the products' icons.
    /// Services communs de la console pour ses modules.
    /// </summary>
    public static class ModuleCtrl
    {
        /// <summary>Gives the console's solution list; set by the console at start.</summary>
        public static SolutionListDelegate getSolutionListDelegate;

        /// <summary>The icon of a product type (product-TYPE16.ico or product-TYPE32.ico), or null.</summary>
        public static Icon GetProductIcon(string pType, bool pSmall, Config pConfig)
        {
            return (Icon)ResourceHelper.GetResource(ResourceTypes.CDB_ICON,
                "product-" + pType + (pSmall ? "16" : "32") + ".ico", pConfig);
        }
    }
}
