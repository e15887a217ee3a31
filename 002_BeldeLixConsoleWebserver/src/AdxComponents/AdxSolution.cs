using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace BeldeLix.Console.AdxComponents
{
    /// <summary>A solution known to the console. Solution connue de la console.</summary>
    public interface IAdxSolution
    {
        string Name { get; }

        string Label { get; }

        string Server { get; }

        string Type { get; }

        List<string> Hostnames { get; }

        List<IAdxComponent> ComponentRuntimeMains { get; }
    }

    /// <summary>
    /// A solution read from the console's solutions file:
    /// &lt;solution name label server type&gt; with &lt;hostname&gt; and &lt;runtime server="..."/&gt; children.
    /// </summary>
    public class CAdxSolution : IAdxSolution
    {
        public CAdxSolution(XmlElement pXml)
        {
            Name = pXml.GetAttribute("name");
            Label = pXml.GetAttribute("label");
            Server = pXml.GetAttribute("server");
            Type = pXml.GetAttribute("type");
            Hostnames = new List<string>();
            foreach (XmlNode hostname in pXml.SelectNodes("hostname"))
            {
                Hostnames.Add(hostname.InnerText.Trim());
            }
            ComponentRuntimeMains = new List<IAdxComponent>();
            foreach (XmlElement runtime in pXml.SelectNodes("runtime"))
            {
                ComponentRuntimeMains.Add(new CAdxComponent(runtime));
            }
        }

        public string Name { get; }

        public string Label { get; }

        public string Server { get; }

        public string Type { get; }

        public List<string> Hostnames { get; }

        public List<IAdxComponent> ComponentRuntimeMains { get; }
    }

    /// <summary>
    /// The console's solutions, by name, read from its solutions file (none when it is missing).
    /// Liste des solutions de la console.
    /// </summary>
    public class CAdxSolutionList
    {
        private readonly Dictionary<string, IAdxSolution> _solutions = new Dictionary<string, IAdxSolution>();

        public CAdxSolutionList(string pFile)
        {
            if (File.Exists(pFile))
            {
                var xml = new XmlDocument();
                xml.Load(pFile);
                foreach (XmlElement solution in xml.SelectNodes("/solutions/solution"))
                {
                    var adxSol = new CAdxSolution(solution);
                    _solutions[adxSol.Name] = adxSol;
                }
            }
        }

        public bool Contains(string pName)
        {
            return _solutions.ContainsKey(pName);
        }

        public IAdxSolution this[string pName] => _solutions.TryGetValue(pName, out IAdxSolution solution) ? solution : null;
    }
}
