using System.Collections;
using System.Collections.Generic;

namespace TALVINIX.Shared.Language.Enumerators
{
    /// <summary>
    /// Enumerator for the languages
    /// </summary>
    /// <typeparam name="TCore">Internal implementation type.</typeparam>
    /// <typeparam name="TProtection">Protection class.</typeparam>
    internal class LanguageEnumerator<TCore, TProtection> :
        IEnumerator<TProtection> where TCore: TProtection
    {
        // Only one is set (different for languages)
        // Allows enumeration of either writable or readonly dictionaries
        private IDictionary<string, TCore> dataContainer;
        private IEnumerator<KeyValuePair<string, TCore>> dataEnumerator;

        /// <summary>
        /// The inner enumerator is taken once here. For a standard Dictionary, adding or removing
        /// entries afterwards makes MoveNext throw InvalidOperationException.
        /// </summary>
        public LanguageEnumerator(IDictionary<string, TCore> source)
        {
            dataContainer = source;

            dataEnumerator = dataContainer.GetEnumerator();
        }

        #region IEnumerator Interface

        public void Dispose()
        {
            // Do nothing, this is for disposing a connection-based enumerator
        }

        object IEnumerator.Current
        {
            get
            {
                return dataEnumerator.Current.Value;
            }
        }

        public bool MoveNext()
        {
            return dataEnumerator.MoveNext();
        }

        public void Reset()
        {
            dataEnumerator.Reset();
        }

        TProtection IEnumerator<TProtection>.Current
        {
            get
            {
                // Yields only the value, never the key. The TCore : TProtection constraint lets
                // the implementation object be returned through the narrower interface without a
                // cast.
                return dataEnumerator.Current.Value;
            }
        }

        #endregion
    }
}
