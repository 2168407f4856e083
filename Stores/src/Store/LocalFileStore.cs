/*
 * Stores values as one file per key inside a workspace directory, each value wrapped with an
 * optional UTC expiry, turned into JSON and passed through ToBase64. Set writes a file; Get
 * reverses the steps and returns the caller's default when the file is missing, unreadable or
 * expired; Exists deletes expired files; GetOrCreate joins Exists, Get and Set. SetWorkspace must
 * run first, as Path.Combine throws on a null workspace. One lock per instance guards file access,
 * and Instance shares a lazily built instance.
 */
using System;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using Stores.Extensions;
using Stores.Models;

namespace Stores.Store
{
    public class LocalFileStore
    {
        private string _workSpace;
        
        public static LocalFileStore Instance => Lazy.Value;
        private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();
        private readonly JsonSerializerSettings _serializerSettings;

        private static readonly Lazy<LocalFileStore> Lazy =
            new Lazy<LocalFileStore>(() => new LocalFileStore());

        public LocalFileStore()
        {
            _serializerSettings = new JsonSerializerSettings();
        }

        private string GetFilePath(string key)
        {
            return Path.Combine(_workSpace, key);
        }


        public void SetWorkspace(string directory)
        {
            _workSpace = directory;
            if (!Directory.Exists(_workSpace)) Directory.CreateDirectory(_workSpace);
        }

        public void Set<T>(string key, T value, TimeSpan? expiry = null)
        {
            var wrapper = new DataWrapper<T>
            {
                Value = value,
                ExpiryTime = expiry.HasValue ? DateTime.UtcNow.Add(expiry.Value) : null
            };

            var filePath = GetFilePath(key);
            // Serialization happens before the lock is taken, so only the file write is held
            // exclusive.
            var json = JsonConvert.SerializeObject(wrapper, _serializerSettings);

            _lock.EnterWriteLock();
            try
            {
                File.WriteAllText(filePath, json.ToBase64());
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        public T GetOrCreate<T>(string key, Func<T> func, TimeSpan? expiry = null)
        {
            // An expired entry is deleted by Exists, so func runs and a fresh value is stored.
            if (Exists(key)) return Get<T>(key);

            var value = func();
            Set(key, value, expiry);
            return value;
        }

        public T Get<T>(string key, T defaultValue = default)
        {
            var filePath = GetFilePath(key);

            if (!File.Exists(filePath)) return defaultValue;

            _lock.EnterReadLock();
            string json;
            try
            {
                try
                {
                    json = File.ReadAllText(filePath).FromBase64();
                }
                catch
                {
                    // Returning here still passes through the finally block, which releases the
                    // read lock.
                    return defaultValue;
                }
            }
            finally
            {
                _lock.ExitReadLock();
            }

            try
            {
                var wrapper = JsonConvert.DeserializeObject<DataWrapper<T>>(json, _serializerSettings);
                if (wrapper == null) return defaultValue;

                // An expiry equal to the current time still counts as live.
                if (wrapper.ExpiryTime.HasValue && wrapper.ExpiryTime.Value < DateTime.UtcNow) return defaultValue;

                return wrapper.Value;
            }
            catch
            {
                return defaultValue;
            }
        }

        public bool Delete(string key)
        {
            var filePath = GetFilePath(key);
            if (!File.Exists(filePath)) return false;

            _lock.EnterWriteLock();
            try
            {
                File.Delete(filePath);
                return true;
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        public bool Exists(string key)
        {
            var filePath = GetFilePath(key);
            if (!File.Exists(filePath)) return false;

            try
            {
                string json;
                // Read under the read lock, so a Set on the same key is never met half written.
                _lock.EnterReadLock();
                try
                {
                    json = File.ReadAllText(filePath).FromBase64();
                }
                finally
                {
                    _lock.ExitReadLock();
                }
                var wrapper = JsonConvert.DeserializeObject<DataWrapper<object>>(json, _serializerSettings);

                // A null wrapper or a missing expiry makes this comparison false, so the entry
                // counts as present.
                if (wrapper?.ExpiryTime < DateTime.UtcNow)
                {
                    // This runs after the read lock is released, because this lock type throws
                    // when a write lock is requested while the same thread holds a read lock.
                    Delete(key);
                    return false;
                }

                return true;
            }
            catch
            {
                // Any read or parse failure reports the key as absent but leaves its file in
                // place.
                return false;
            }
        }
    }
}
