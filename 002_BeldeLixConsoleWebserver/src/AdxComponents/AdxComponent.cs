using System.Xml;

namespace BeldeLix.Console.AdxComponents
{
    /// <summary>A component installed on a host. Composant installé sur un serveur.</summary>
    public interface IAdxComponent
    {
        string Name { get; }

        string Family { get; }

        string ServerName { get; }

        string GetStringValue(string pKey);
    }

    /// <summary>
    /// A component read from an XML element: name, family and server attributes, and every
    /// other attribute as a value ("component.web.path" ...).
    /// </summary>
    public class CAdxComponent : IAdxComponent
    {
        private readonly XmlElement _xml;

        public CAdxComponent(XmlElement pXml)
        {
            _xml = pXml;
        }

        public string Name => GetStringValue("name");

        public string Family => GetStringValue("family");

        public string ServerName => GetStringValue("server");

        /// <summary>The attribute of that name, or null.</summary>
        public string GetStringValue(string pKey)
        {
            return _xml.GetAttributeNode(pKey)?.Value;
        }
    }
}
