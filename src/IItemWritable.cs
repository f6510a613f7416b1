namespace TALVINIX.Shared.Language
{
    /// <summary>
    /// Interface to access Item information and move/edit/change/read it.
    /// </summary>
    public interface IItemWritable
    {
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        string ID { get; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        string Message { get; }

        /// <summary>
        /// Gets an Extended Information attribute.
        /// </summary>
        string GetAttribute(string attributeName);

        /// <summary>
        /// Gets an Extended Information field.
        /// </summary>
        string GetExtendedInfo(string fieldName);

        /// <summary>
        /// Sets the identifier.
        /// </summary>
        void SetID(string itemID);

        /// <summary>
        /// Sets the message.
        /// </summary>
        void SetMessage(string message);

        /// <summary>
        /// Sets an extended information attribute for this Item.
        /// </summary>
        void SetAttribute(string attributeName, string attributeValue);

        /// <summary>
        /// Removes an extended information attribute from this Item.
        /// </summary>
        void RemoveAttribute(string attributeName);

        /// <summary>
        /// Sets an extended information field for this Item.
        /// </summary>
        void SetExtendedInfo(string fieldName, string fieldValue);

        /// <summary>
        /// Removes an extended information field from this Item.
        /// </summary>
        void RemoveExtendedInfo(string fieldName);
    }
}
