using System.Diagnostics;

namespace TALVINIX.Shared.Diagnostics
{
    /// <summary>
    /// Debug tools for libraries
    /// </summary>
    internal static class Debug
    {
        /// <summary>
        /// Outputs a better formatted debug message.
        /// </summary>
        /// <param name="message">Message.</param>
        [Conditional("DEBUG_VERBOSE")]
        public static void Write(string message)
        {

        }

        /// <summary>
        /// Outputs a better formatted debug message.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="list">List.</param>
        [Conditional("DEBUG_VERBOSE")]
        public static void Write(string message, params object[] list)
        {

        }
    }
}
