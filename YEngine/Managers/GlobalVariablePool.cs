#region Using Directives
using System.Collections.Generic;
#endregion

namespace YEngine
{
    /// <summary>
    /// Game-wide values by name (score, high scores, profile data).
    /// </summary>
    public static class GlobalVariablePool
    {
        /// <summary>
        /// One pool per process. A struct stored here is boxed, and casting it out yields a copy,
        /// so changed fields must be stored again with SetValue.
        /// </summary>
        static Dictionary<string, object> pool = new Dictionary<string, object>();

        /// <summary>
        /// Adds the value, or replaces the one already under that key.
        /// </summary>
        public static void Add<T>(string key, T value)
        {
            // Replaces an existing value instead of throwing on a duplicate key.
            pool[key] = value;
        }

        /// <summary>
        /// The value under the key, or null.
        /// </summary>
        public static object GetValue(string key)
        {
            object value;
            // A missing key leaves value null. A null key throws ArgumentNullException.
            pool.TryGetValue(key, out value);
            return value;
        }

        public static void SetValue(string key, object value)
        {
            pool[key] = value;
        }

        public static bool KeyExists(string key)
        {
            return pool.ContainsKey(key);
        }
    }
}
