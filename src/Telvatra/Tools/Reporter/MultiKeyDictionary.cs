using System.Collections.Generic;

namespace Telvatra.Tools.Reporter
{
    /// <summary>
    /// Contains Key-Value pair of two Dictionary. Use this when you want to get specific Key-Value inside a Dictionary inside another Dictionary.
    /// For Example: DictName[key1][key2]
    /// </summary>
    /// <typeparam name="T1">KeyOne of Regular Dictionary</typeparam>
    /// <typeparam name="T2">KeyTwo of Dictionary inside the Regular Dictionary</typeparam>
    /// <typeparam name="T3">Value of Dictionary inside the Regular Dictionary. i.e. This is the last part of Key-Value pair</typeparam>
    public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
    {
        /// <summary>
        /// Hides the base indexer. Reading a missing key adds an empty inner dictionary, so lookups
        /// grow Count. Because there is no setter, assigning through this indexer does not compile
        /// on this type, so use Add or a base-typed reference.
        /// </summary>
        public new Dictionary<T2, T3> this[T1 key]
        {
            get
            {
                if (!ContainsKey(key))
                {
                    this.Add(key, new Dictionary<T2, T3>());
                }

                Dictionary<T2, T3> outKey;
                TryGetValue(key, out outKey);
                return outKey;
            }
        }

        /// <summary>
        /// Never adds entries. Returns false when key1 is missing or its inner dictionary is null.
        /// </summary>
        public bool ContainsKey(T1 key1, T2 key2)
        {
            Dictionary<T2, T3> outKey;
            TryGetValue(key1, out outKey);

            if (outKey == null)
            {
                return false;
            }

            return outKey.ContainsKey(key2);
        }
    }
}
