using System.Collections.Generic;
using System.Xml;

namespace TALVINIX.Shared.Language.Descriptors
{
    /// <summary>
    /// Parses an extension node into a language descriptor.
    /// </summary>
    internal delegate void DescriptorParserEventHandler(LanguageDescriptor target, XmlNode extension);

    /// <summary>
    /// Provides information about the category header fields and extensions.
    /// </summary>
    internal interface IHeaderDescriptor
    {
        /// <summary>
        /// Field tag names.
        /// </summary>
        ICollection<string> HeaderFields { get; }

        /// <summary>
        /// Field tag names for extending header information.
        /// </summary>
        ICollection<string> HeaderFieldExtensions { get; }
    }

    /// <summary>
    /// Provides information about the item fields, attributes, extensions, etc.
    /// </summary>
    internal interface IItemDescriptor
    {
        /// <summary>
        /// Field tag names for item nodes.
        /// </summary>
        ICollection<string> ItemFields { get; }

        /// <summary>
        /// Field tag names for item node extensions.
        /// </summary>
        ICollection<string> ItemFieldExtensions { get; }

        /// <summary>
        /// Field tag attribute names for item nodes.
        /// </summary>
        ICollection<string> ItemAttributes { get; }

        /// <summary>
        /// Field tag attribute names for item node extensions.
        /// </summary>
        ICollection<string> ItemAttributeExtensions { get; }
    }

    /// <summary>
    /// Provides information about the category, their fields, extensions, etc.
    /// </summary>
    internal interface ICategoryDescriptor
    {
        /// <summary>
        /// Field tag names for category nodes.
        /// </summary>
        ICollection<string> CategoryFields { get; }

        /// <summary>
        /// Field tag attribute names for category nodes.
        /// </summary>
        ICollection<string> CategoryAttributes { get; }

        /// <summary>
        /// Field tag attribute names for category node extensions.
        /// </summary>
        ICollection<string> CategoryAttributeExtensions { get; }
    }
}
