/*
 * Holds the XML tag and attribute names used when parsing a language descriptor, grouped by
 * header, category and item, plus the four extension tag names.
 */
namespace TALVINIX.Shared.Language.Descriptors
{
    /// <summary>
    /// Contains constants used for parsing the descriptor.
    /// </summary>
    internal static class DescriptorConstants
    {
        internal const string HeaderNameTag = "name";
        internal const string HeaderDescriptionTag = "description";
        internal const string HeaderDocumentVersionTag = "doc_ver";
        internal const string HeaderSchemaVersionTag = "schema_ver";
        /// <summary>
        /// The value matches HeaderDescriptionTag, and ItemIdAttribute matches CategoryIdAttribute,
        /// so only the element being parsed tells these names apart.
        /// </summary>
        internal const string CategoryDescriptionTag = "description";
        internal const string CategoryIdAttribute = "id";
        internal const string ItemMessageTag = "message";
        internal const string ItemIdAttribute = "id";
        internal const string HeaderFieldExtensionTag = "header_field";
        internal const string CategoryAttributeExtensionTag = "category_attribute";
        internal const string ItemFieldExtensionTag = "item_field";
        internal const string ItemAttributeExtensionTag = "item_attribute";
    }
}
