namespace TALVINIX.Shared.Language
{
    /// <summary>
    /// Interface for objects that can be loaded with strings, and their text can be updated when the Language changes.
    /// </summary>
    public interface ILocalizable
    {
        /// <summary>
        /// Updates the text to a new language
        /// </summary>
        void UpdateLanguage(ILanguage currentLanguage);
    }
}
