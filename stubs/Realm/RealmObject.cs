// Stand-in for Realm: the base of stored models, whose woven accessors keep a managed model's values in the store.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Realms
{
    public class RealmObject : INotifyPropertyChanged
    {
        private Realm realm;

        internal Row Row { get; private set; }

        public bool IsManaged => Row != null;

        /// <summary>False once the object has been removed from its realm.</summary>
        public bool IsValid => Row == null || !Row.Removed;

        public Realm Realm => realm;

        /// <summary>How many links from stored objects point to this one.</summary>
        public int BacklinksCount => Row == null ? 0 : Row.Store.Backlinks(Row);

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        internal void Bind(Row row, Realm owner)
        {
            Row = row;
            realm = owner;
        }

        /// <summary>The realm that adds the objects this one links to; a closed one is reopened.</summary>
        internal Realm LiveRealm => realm.IsClosed ? realm = Realm.GetInstance(realm.Config) : realm;

        internal Row Checked()
        {
            if (Row == null)
            {
                throw new InvalidOperationException("The object is not managed by a realm.");
            }
            if (Row.Removed)
            {
                throw new InvalidOperationException("The object has been removed from its realm.");
            }
            return Row;
        }

        protected string GetStringValue(string propertyName) => (string)Get(propertyName);

        protected void SetStringValue(string propertyName, string value) => Set(propertyName, value);

        /// <summary>Sets the primary key: no other stored object of the type may have it.</summary>
        protected void SetStringValueUnique(string propertyName, string value)
        {
            var row = Checked();
            lock (row.Store.Sync)
            {
                // Realm refuses to change the primary key of an object once it has been added to a
                // realm. This stub re-keys the stored row and sets the new value.
                row.Store.ChangeKey(row, value);
                Set(propertyName, value);
            }
        }

        protected bool GetBooleanValue(string propertyName) => (bool?)Get(propertyName) ?? false;

        protected void SetBooleanValue(string propertyName, bool value) => Set(propertyName, value);

        protected bool? GetNullableBooleanValue(string propertyName) => (bool?)Get(propertyName);

        protected void SetNullableBooleanValue(string propertyName, bool? value) => Set(propertyName, value);

        protected double GetDoubleValue(string propertyName) => (double?)Get(propertyName) ?? 0;

        protected void SetDoubleValue(string propertyName, double value) => Set(propertyName, value);

        protected RealmInteger<T> GetRealmIntegerValue<T>(string propertyName) where T : struct, IComparable<T>
        {
            return (T?)Get(propertyName) ?? default(T);
        }

        protected void SetRealmIntegerValue<T>(string propertyName, RealmInteger<T> value) where T : struct, IComparable<T>
        {
            Set(propertyName, (T)value);
        }

        protected RealmInteger<T>? GetNullableRealmIntegerValue<T>(string propertyName) where T : struct, IComparable<T>
        {
            var value = (T?)Get(propertyName);
            return value.HasValue ? (RealmInteger<T>)value.Value : (RealmInteger<T>?)null;
        }

        protected void SetNullableRealmIntegerValue<T>(string propertyName, RealmInteger<T>? value) where T : struct, IComparable<T>
        {
            Set(propertyName, value.HasValue ? (T)value.Value : (T?)null);
        }

        /// <summary>The linked object, or null if none is linked or it has been removed.</summary>
        protected T GetObjectValue<T>(string propertyName) where T : RealmObject
        {
            var row = Checked();
            lock (row.Store.Sync)
            {
                return Get(propertyName) is Row linked && !linked.Removed ? (T)linked.Object : null;
            }
        }

        /// <summary>Links the object, adding it to the realm first if it is unmanaged.</summary>
        protected void SetObjectValue<T>(string propertyName, T value) where T : RealmObject
        {
            var row = Checked();
            lock (row.Store.Sync)
            {
                Set(propertyName, value == null ? null : LiveRealm.AddCore(value, true).Row);
            }
        }

        /// <summary>The stored list of the property, created empty on first use.</summary>
        protected IList<T> GetListValue<T>(string propertyName)
        {
            var row = Checked();
            lock (row.Store.Sync)
            {
                if (!row.Values.TryGetValue(propertyName, out var items))
                {
                    row.Values[propertyName] = items = new List<object>();
                }
                return new RealmList<T>(this, (List<object>)items);
            }
        }

        private object Get(string propertyName)
        {
            var row = Checked();
            lock (row.Store.Sync)
            {
                Checked();
                return row.Values.TryGetValue(propertyName, out var value) ? value : null;
            }
        }

        /// <summary>
        /// Realm throws when a property of a managed object is set outside a write transaction.
        /// This stub checks for no transaction, so any set is stored at once.
        /// </summary>
        private void Set(string propertyName, object value)
        {
            var row = Checked();
            lock (row.Store.Sync)
            {
                Checked();
                row.Values[propertyName] = value;
                row.Store.Changed();
            }
            // Realm also raises PropertyChanged for changes made through other instances of the
            // same object once they are committed. Here the event fires only on the instance whose
            // setter ran.
            RaisePropertyChanged(propertyName);
        }
    }

    /// <summary>
    /// A list kept in a managed object's row. Objects are held as their rows, so removed objects
    /// drop out, and unmanaged objects are added to the realm when put in.
    /// </summary>
    internal sealed class RealmList<T> : IList<T>
    {
        private static readonly bool HoldsObjects = typeof(RealmObject).IsAssignableFrom(typeof(T));
        private readonly RealmObject owner;
        private readonly List<object> items;

        internal RealmList(RealmObject owner, List<object> items)
        {
            this.owner = owner;
            this.items = items;
        }

        public int Count
        {
            get { lock (Sync) return Items().Count; }
        }

        public bool IsReadOnly => false;

        public T this[int index]
        {
            get { lock (Sync) return Out(Items()[index]); }
            set { lock (Sync) { Items()[index] = In(value); Changed(); } }
        }

        public void Add(T item)
        {
            lock (Sync)
            {
                Items().Add(In(item));
                Changed();
            }
        }

        public void Insert(int index, T item)
        {
            lock (Sync)
            {
                Items().Insert(index, In(item));
                Changed();
            }
        }

        public void RemoveAt(int index)
        {
            lock (Sync)
            {
                Items().RemoveAt(index);
                Changed();
            }
        }

        public bool Remove(T item)
        {
            lock (Sync)
            {
                var index = IndexOf(item);
                if (index >= 0)
                {
                    RemoveAt(index);
                }
                return index >= 0;
            }
        }

        public void Clear()
        {
            lock (Sync)
            {
                Items().Clear();
                Changed();
            }
        }

        public int IndexOf(T item)
        {
            lock (Sync) return Items().IndexOf(HoldsObjects ? ((RealmObject)(object)item)?.Row : item);
        }

        public bool Contains(T item) => IndexOf(item) >= 0;

        public void CopyTo(T[] array, int arrayIndex)
        {
            foreach (var item in this)
            {
                array[arrayIndex++] = item;
            }
        }

        /// <summary>Enumerates a copy, so the list may change meanwhile.</summary>
        public IEnumerator<T> GetEnumerator()
        {
            List<T> copy;
            lock (Sync) copy = Items().Select(Out).ToList();
            return copy.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        private object Sync => owner.Checked().Store.Sync;

        private List<object> Items()
        {
            owner.Checked();
            items.RemoveAll(i => i is Row row && row.Removed);
            return items;
        }

        private object In(T item)
        {
            if (!HoldsObjects)
            {
                return item;
            }
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            return owner.LiveRealm.AddCore((RealmObject)(object)item, true).Row;
        }

        private static T Out(object item) => HoldsObjects ? (T)(object)((Row)item).Object : (T)item;

        /// <summary>
        /// As with property sets, list changes need no write transaction here, although Realm
        /// requires one for them.
        /// </summary>
        private void Changed() => owner.Row.Store.Changed();
    }
}
