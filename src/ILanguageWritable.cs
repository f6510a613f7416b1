using System.Collections.Generic;

namespace TALVINIX.Shared.Language
{
    /// <summary>
    /// Editable Language interface
    /// </summary>
    public interface ILanguageWritable : IEnumerable<ICategoryWritable>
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
        /// Gets a category. Throws an exception when the Category is not found.
        /// </summary>
        ICategoryWritable this[string categoryID] { get; }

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

        /// <summary>
        /// Sets the name of the language.
        /// </summary>
        void SetName(string name);

        /// <summary>
        /// Sets the language description.
        /// </summary>
        void SetDescription(string description);

        /// <summary>
        /// Sets the language document version.
        /// </summary>
        void SetDocumentVersion(string documentVersion);

        /// <summary>
        /// Adds a new category.
        /// </summary>
        void AddCategory(ICategoryWritable category);

        /// <summary>
        /// Removes a category.
        /// </summary>
        void RemoveCategory(ICategoryWritable category);

        /// <summary>
        /// Removes a category by specifying its ID.
        /// </summary>
        void RemoveCategory(string categoryID);

        /// <summary>
        /// Sets the extended information attribute for the Language.
        /// </summary>
        void SetExtendedInfo(string fieldName, string fieldValue);

        /// <summary>
        /// Removes an extended information attribute for this Language.
        /// </summary>
        void RemoveExtendedInfo(string fieldName);

        /// <summary>
        /// Saves the Language file.
        /// </summary>
        void Save(string fileName);
    }
}
