namespace Dalritor.Data
{
    using System.Collections.Generic;

    using System.Linq;

    /// <summary>
    /// Acts as a cache for DBRecord classes
    /// </summary>
    public class DBCache<T> where T : class, DBRecord
    {
        /// <summary>
        /// Internal data storage
        /// </summary>
        Dictionary<int, DBCacheEntry<T>> data = new Dictionary<int, DBCacheEntry<T>>();

        /// <summary>
        /// Adds a record to this cache instance
        /// </summary>
        public void Add(T record)
        {
            DBCacheEntry<T> entry;

            // An ID already in the cache keeps its first record; a later Add with the same ID is
            // ignored, not replaced.
            if (!data.TryGetValue(record.ID, out entry))
            {
                entry = new DBCacheEntry<T>();
                entry.Record = record;
                data.Add(record.ID, entry);
            }
        }

        /// <summary>
        /// Checks if this cache contains a specific id
        /// </summary>
        public bool Contains(int id)
        {
            return data.ContainsKey(id);
        }

        /// <summary>
        /// Gets a record from this cache instance
        /// </summary>
        public T Get(int id)
        {
            DBCacheEntry<T> entry;

            // A missing ID gives null, the same as a record that was never loaded.
            if (data.TryGetValue(id, out entry)) return entry.Record;

            return null;
        }

        /// <summary>
        /// Gets a record from this cache instance using the specified loader method
        /// </summary>
        public T GetOrAdd(int id, System.Func<int,T> loader)
        {
            DBCacheEntry<T> entry;

            if (data.TryGetValue(id, out entry)) return entry.Record;

            // With no loader a miss returns null and nothing is cached.
            if (loader == null) return null;

            // load from database

            T newRecord = loader(id);

            // A null from the loader is not cached, so the next call for that id runs the loader
            // again.
            if (newRecord != null)
            {
                entry = new DBCacheEntry<T>();
                entry.Record = newRecord;
                // The entry is keyed by the loaded record's ID, not by the requested id; lookups
                // by id find it only when the two are equal.
                data.Add(newRecord.ID, entry);
            }

            return newRecord;
        }

        /// <summary>
        /// Removes a record from this cache instance
        /// </summary>
        public bool Remove(int id)
        {
            return data.Remove(id);
        }

        /// <summary>
        /// Holds a cache entry
        /// </summary>
        class DBCacheEntry<Q>
        {
            public Q Record;
        }
    }
}
