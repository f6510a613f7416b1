using System.Xml;

namespace TALVINIX.Shared.Language
{
    /// <summary>
    /// Delegate defining a language parser.
    /// </summary>
    internal delegate void LanguageParserEventHandler(Language target, XmlNode data);

    /// <summary>
    /// Delegate defining an item parser.
    /// </summary>
    internal delegate void ItemParserEventHandler(Category target, XmlNode data);
}
