using System.Collections.Generic;

namespace TALVINIX.Shared.Language
{
    /// <summary>
    /// Handlers receive the newly active language only through the read-only ILanguage view, never
    /// through ILanguageWritable.
    /// </summary>
    public delegate void LanguageChangedEventHandler(object sender, ILanguage activeLanguage);

    /// <summary>
    /// Read-only interface for accesing a Category's properties and Items.
    /// </summary>
    public interface ICategory : IEnumerable<IItem>
    {
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        string ID { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets an Item by its ID.
        /// </summary>
        IItem this[string itemID] { get; }

        /// <summary>
        /// Gets an Extended Information attribute.
        /// </summary>
        string GetAttribute(string attributeName);
    }
}
