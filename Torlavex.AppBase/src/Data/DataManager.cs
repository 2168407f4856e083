using System;
using System.Threading.Tasks;
using Stores.Store;

namespace Torlavex.AppBase.Data
{
    public class DataManager
    {
        /// <summary>
        /// The app's local key-value store (its folder is set by the app at start).
        /// </summary>
        public LocalFileStore LocalStore => LocalFileStore.Instance;
    }
}

namespace Torlavex.AppBase
{
    public static class StoreEx
    {
        /// <summary>
        /// The stored value, or the factory's value, stored first, when the key is missing.
        /// </summary>
        public static T GetOrCreate<T>(this LocalFileStore store, string key, Func<T> factory)
        {
            return store.GetOrCreate(key, factory);
        }

        /// <summary>
        /// Stores the value; false when it could not be written.
        /// </summary>
        public static bool TrySet<T>(this LocalFileStore store, string key, T value)
        {
            try
            {
                store.Set(key, value);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static Task<bool> TrySetAsync<T>(this LocalFileStore store, string key, T value)
        {
            return Task.Run(() => store.TrySet(key, value));
        }

        public static Task<T> GetAsync<T>(this LocalFileStore store, string key)
        {
            return Task.Run(() => store.Get<T>(key));
        }
    }
}
