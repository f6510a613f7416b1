using System;

namespace TALVINIX.Shared.Language.Exceptions
{
    /// <summary>
    /// Thrown when a Language file attempts to use an invalid descriptor.
    /// </summary>
    public class DescriptorNotFoundException : Exception
    {
        /// <summary>
        /// Exception that is thrown when attempts to use an invalid descriptor is made when loading a language file.
        /// </summary>
        /// <param name="fileName">The file that caused the problem</param>
        /// <param name="innerException">The internal Exception that was thrown</param>
        public DescriptorNotFoundException(string fileName, Exception innerException) :
            base(string.Format("Descriptor XML file '{0}' not found", fileName), innerException)
        {
        }
    }
}
