using System.Collections.Generic;

namespace TALVINIX.Shared.Language
{
    /// <summary>
    /// Interface for modification of a Category.
    /// </summary>
    public interface ICategoryWritable : IEnumerable<IItemWritable>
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
        /// Gets a language Item by it's ID.
        /// </summary>
        IItemWritable this[string itemID] { get; }

        /// <summary>
        /// Gets an Extended Information attribute.
        /// </summary>
        string GetAttribute(string attributeName);

        /// <summary>
        /// Sets the category identifier.
        /// </summary>
        void SetID(string categoryID);

        /// <summary>
        /// Sets the description.
        /// </summary>
        void SetDescription(string description);

        /// <summary>
        /// Adds a new item to the Category. If the Id of the item to add is already loaded it will be replaced to it.
        /// </summary>
        void AddItem(IItemWritable item);

        /// <summary>
        /// Removes an item from the category element, by reference.
        /// </summary>
        void RemoveItem(IItemWritable item);

        /// <summary>
        /// Removes an item from the Category element, by its id.
        /// </summary>
        void RemoveItem(string itemID);

        /// <summary>
        /// Sets an Extended Information attribute for this Category.
        /// </summary>
        void SetAttribute(string attributeName, string attributeValue);

        /// <summary>
        /// Removes an Extended Information attribute for this Category.
        /// </summary>
        void RemoveAttribute(string attributeName);
    }
}
