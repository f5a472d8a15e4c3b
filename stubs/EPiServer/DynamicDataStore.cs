// Stand-in for EPiServer's dynamic data store: keeps each type's objects in memory for the life of the site.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace EPiServer.Data.Dynamic
{
    public class DynamicDataStore<T> : IEnumerable<T>
    {
        private static readonly object StoresLock = new object();
        private static DynamicDataStore<T> _store;
        private readonly List<T> _items = new List<T>();

        public static DynamicDataStore<T> CreateStore(bool replaceExisting)
        {
            lock (StoresLock)
            {
                if (_store == null || replaceExisting)
                {
                    _store = new DynamicDataStore<T>();
                }
                return _store;
            }
        }

        public static void DeleteStore(bool deleteData)
        {
            lock (StoresLock)
            {
                if (deleteData && _store != null)
                {
                    _store.Clear();
                }
                _store = null;
            }
        }

        public IEnumerable<T> Find(string propertyName, object value)
        {
            var property = typeof(T).GetProperty(propertyName);
            return this.Where(item => Equals(property.GetValue(item, null), value)).ToList();
        }

        /// <summary>
        /// Returns nothing, whereas EPiServer's Save returns the saved object's Identity; an object
        /// the store already holds is left as it is.
        /// </summary>
        public void Save(T value)
        {
            lock (_items)
            {
                if (!_items.Contains(value))
                {
                    _items.Add(value);
                }
            }
        }

        private void Clear()
        {
            lock (_items)
            {
                _items.Clear();
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            lock (_items)
            {
                return _items.ToList().GetEnumerator();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
