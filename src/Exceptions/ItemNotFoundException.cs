using System;

namespace TALVINIX.Shared.Language.Exceptions
{
    /// <summary>
    /// Thrown when trying to access an item from a category that does not exist/does not belong to that category
    /// </summary>
    public class ItemNotFoundException : Exception
    {
        /// <summary>
        /// Exception that is thrown when attempts to access a non-existing item or an item that does not belong to a Category.
        /// </summary>
        /// <param name="categoryID">Category Id.</param>
        /// <param name="itemID">Item Id</param>
        public ItemNotFoundException(string categoryID, string itemID) :
            base(string.Format("Item '{0}' not found in category '{1}'", itemID, categoryID))
        {
        }
    }
}
