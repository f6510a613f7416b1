using System;

namespace TALVINIX.Shared.Language.Exceptions
{
    /// <summary>
    /// Thrown when attempting to perform an operation that will invalidate the loaded Descriptor.
    /// </summary>
    public class InvalidDescriptorException : Exception
    {
        /// <summary>
        /// Exception thrown when attempting to perform an operation that will invalidate the loaded Descriptor.
        /// </summary>
        public InvalidDescriptorException()
            : base("Attempted an operation/modification that will invalidate the Descriptor")
        {
        }
    }
}
