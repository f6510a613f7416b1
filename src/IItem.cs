namespace TALVINIX.Shared.Language
{
    /// <summary>
    /// Interface for accessing Item information (read-only).
    /// </summary>
    public interface IItem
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
    }
}
