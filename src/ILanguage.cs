using System;
using System.Collections.Generic;

namespace TALVINIX.Shared.Language
{
    /// <summary>
    /// Read-only Language interface
    /// </summary>
    public interface ILanguage : IEnumerable<ICategory>, IDisposable
    {
        /// <summary>
        /// Gets the name of the language.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the language description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the language document version.
        /// </summary>
        string DocumentVersion { get; }

        /// <summary>
        /// Gets a category by its ID
        /// </summary>
        ICategory this[string categoryID] { get; }

        /// <summary>
        /// Gets the message of a category item without worrying about the items or categories.
        /// </summary>
        string GetMessage(string categoryID, string itemID);

        /// <summary>
        /// Gets the item information attribute (not the message field).
        /// </summary>
        string GetItemInfo(string categoryID, string itemID, string fieldName);

        /// <summary>
        /// Gets an Extended Information attribute.
        /// </summary>
        string GetExtendedInfo(string fieldName);
    }
}
