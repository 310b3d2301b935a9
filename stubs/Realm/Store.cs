// Stand-in for Realm: the store shared by all instances of one path (kept in a file, see StoreFile.cs), and the live queries of All<T>().
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Realms
{
    internal sealed partial class Store
    {
        private static readonly object NullKey = new object();
        private readonly Dictionary<Type, Table> tables = new Dictionary<Type, Table>();
        private Dictionary<Row, int> backlinks;
        private long backlinksVersion;
        private bool removedSinceScrub;

        internal readonly object Sync = new object();
        internal ulong SchemaVersion;
        internal long Version;

        internal Store(ulong schemaVersion)
        {
            SchemaVersion = schemaVersion;
        }

        internal static object KeyOf(object key) => key ?? NullKey;

        internal Table Table(Type type)
        {
            if (!tables.TryGetValue(type, out var table))
            {
                tables[type] = table = new Table();
            }
            return table;
        }

        internal void Changed() => Version++;

        internal void Insert(Row row)
        {
            row.Table.Rows.Add(row);
            if (row.HasKey)
            {
                row.Table.ByKey[KeyOf(row.Key)] = row;
            }
        }

        internal void Delete(Row row)
        {
            row.Removed = true;
            if (row.HasKey)
            {
                row.Table.ByKey.Remove(KeyOf(row.Key));
            }
            removedSinceScrub = true;
            Changed();
        }

        internal void ChangeKey(Row row, object key)
        {
            if (!row.HasKey || Equals(row.Key, key))
            {
                return;
            }
            if (row.Table.ByKey.ContainsKey(KeyOf(key)))
            {
                throw new InvalidOperationException($"An object with primary key '{key}' is already stored.");
            }
            row.Table.ByKey.Remove(KeyOf(row.Key));
            row.Table.ByKey[KeyOf(key)] = row;
            row.Key = key;
        }

        internal List<T> Snapshot<T>()
        {
            lock (Sync)
            {
                Scrub();
                return Table(typeof(T)).Rows.Select(r => (T)(object)r.Object).ToList();
            }
        }

        /// <summary>
        /// Drops removed rows from the tables, and the links to them that models without a helper
        /// keep in their own fields. Woven links and lists skip removed rows when read.
        /// </summary>
        internal void Scrub()
        {
            if (!removedSinceScrub)
            {
                return;
            }
            removedSinceScrub = false;
            foreach (var pair in tables.ToList())
            {
                pair.Value.Rows.RemoveAll(r => r.Removed);
                var info = ModelInfo.Get(pair.Key);
                if (info.Helper == null)
                {
                    pair.Value.Rows.ForEach(r => info.Unlink(r.Object));
                }
            }
        }

        /// <summary>The number of links from stored objects to the row, counted once per store version.</summary>
        internal int Backlinks(Row target)
        {
            lock (Sync)
            {
                Scrub();
                if (backlinks == null || backlinksVersion != Version)
                {
                    backlinks = new Dictionary<Row, int>();
                    foreach (var pair in tables.ToList())
                    {
                        var info = ModelInfo.Get(pair.Key);
                        foreach (var row in pair.Value.Rows)
                        {
                            foreach (var linked in info.Links(row))
                            {
                                backlinks[linked] = backlinks.TryGetValue(linked, out var n) ? n + 1 : 1;
                            }
                        }
                    }
                    backlinksVersion = Version;
                }
                return backlinks.TryGetValue(target, out var count) ? count : 0;
            }
        }
    }

    internal sealed class Table
    {
        internal readonly List<Row> Rows = new List<Row>();
        internal readonly Dictionary<object, Row> ByKey = new Dictionary<object, Row>();
    }

    /// <summary>
    /// One stored object. Woven accessors keep the values in Values (links as Row, lists as
    /// List&lt;object&gt;); a model without accessors keeps them in Object, its current instance.
    /// </summary>
    internal sealed class Row
    {
        internal Row(Store store, Table table)
        {
            Store = store;
            Table = table;
        }

        internal readonly Store Store;
        internal readonly Table Table;
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        internal RealmObject Object;
        internal object Key;
        internal bool HasKey;
        internal bool Removed;
    }

    /// <summary>
    /// What the store knows about a model type: its woven helper, if any, its primary key, and the
    /// stored properties (public, not [Ignored], of a storable type, settable or a list) that are
    /// copied for models without a helper.
    /// </summary>
    internal sealed class ModelInfo
    {
        private static readonly ConcurrentDictionary<Type, ModelInfo> Cache = new ConcurrentDictionary<Type, ModelInfo>();
        private static readonly MethodInfo FillMethod = typeof(ModelInfo).GetMethod(nameof(Fill), BindingFlags.NonPublic | BindingFlags.Static);
        private static readonly object Skip = new object();
        private readonly PropertyInfo[] props;
        private readonly MethodInfo[] fills;

        internal readonly Weaving.IRealmObjectHelper Helper;
        internal readonly PropertyInfo Key;

        private ModelInfo(Type type)
        {
            var woven = type.GetCustomAttribute<WovenAttribute>();
            if (woven != null)
            {
                Helper = (Weaving.IRealmObjectHelper)Activator.CreateInstance(woven.HelperType, true);
            }
            var candidates = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.DeclaringType != typeof(RealmObject) && p.GetMethod != null
                    && p.GetIndexParameters().Length == 0 && !p.IsDefined(typeof(IgnoredAttribute), true))
                .ToList();
            Key = candidates.FirstOrDefault(p => p.IsDefined(typeof(PrimaryKeyAttribute), true));
            var stored = candidates
                .Select(p => (Property: p, Item: ItemType(p.PropertyType)))
                .Where(x => x.Item != null ? IsStorable(x.Item) : x.Property.SetMethod != null && IsStorable(x.Property.PropertyType))
                .ToList();
            props = stored.Select(x => x.Property).ToArray();
            fills = stored.Select(x => x.Item == null ? null : FillMethod.MakeGenericMethod(x.Item)).ToArray();
        }

        internal static ModelInfo Get(Type type) => Cache.GetOrAdd(type, t => new ModelInfo(t));

        /// <summary>Reads the stored properties; lists are copied.</summary>
        internal object[] Capture(RealmObject obj)
        {
            var values = new object[props.Length];
            for (var i = 0; i < props.Length; i++)
            {
                var value = Read(props[i], obj);
                values[i] = fills[i] == null ? value : (value as IEnumerable)?.Cast<object>().ToList() ?? Skip;
            }
            return values;
        }

        /// <summary>The stored properties by name, as Capture reads them (unreadable ones left out).</summary>
        internal List<KeyValuePair<string, object>> Named(RealmObject obj)
        {
            var values = Capture(obj);
            return props.Select((p, i) => new KeyValuePair<string, object>(p.Name, values[i])).Where(v => v.Value != Skip).ToList();
        }

        /// <summary>Sets the named values, as Apply does; properties not named keep theirs.</summary>
        internal void Restore(RealmObject target, Dictionary<string, object> values)
        {
            Apply(target, props.Select(p => values.TryGetValue(p.Name, out var value) ? value : Skip).ToArray());
        }

        /// <summary>Adds the objects the captured values link to.</summary>
        internal void Link(Realm realm, object[] values, bool update)
        {
            foreach (var value in values)
            {
                if (value is RealmObject linked)
                {
                    realm.AddCore(linked, update);
                }
                else if (value is List<object> items)
                {
                    items.OfType<RealmObject>().ToList().ForEach(item => realm.AddCore(item, update));
                }
            }
        }

        /// <summary>Writes the captured values through the target's setters and lists.</summary>
        internal void Apply(RealmObject target, object[] values)
        {
            for (var i = 0; i < props.Length; i++)
            {
                if (values[i] == Skip)
                {
                    continue;
                }
                if (fills[i] == null)
                {
                    props[i].SetValue(target, values[i]);
                }
                else if (props[i].GetValue(target) is object list)
                {
                    fills[i].Invoke(null, new[] { list, values[i] });
                }
            }
        }

        /// <summary>Clears links to removed objects kept in the model's own fields.</summary>
        internal void Unlink(RealmObject obj)
        {
            for (var i = 0; i < props.Length; i++)
            {
                var value = Read(props[i], obj);
                if (value is RealmObject linked && !linked.IsValid && fills[i] == null)
                {
                    props[i].SetValue(obj, null);
                }
                else if (value is IList list && !list.IsReadOnly)
                {
                    for (var j = list.Count - 1; j >= 0; j--)
                    {
                        if (list[j] is RealmObject item && !item.IsValid)
                        {
                            list.RemoveAt(j);
                        }
                    }
                }
            }
        }

        /// <summary>The rows that the row links to: from its values if woven, else from its properties.</summary>
        internal IEnumerable<Row> Links(Row row)
        {
            var values = Helper != null ? row.Values.Values.ToList() : props.Select(p => Read(p, row.Object)).ToList();
            foreach (var value in values)
            {
                var items = value is IEnumerable list && !(value is string) && !(value is byte[])
                    ? list.Cast<object>()
                    : new[] { value };
                foreach (var item in items)
                {
                    var linked = item as Row ?? (item as RealmObject)?.Row;
                    if (linked != null && !linked.Removed)
                    {
                        yield return linked;
                    }
                }
            }
        }

        private static object Read(PropertyInfo property, RealmObject obj)
        {
            try
            {
                return property.GetValue(obj);
            }
            catch (TargetInvocationException)
            {
                return Skip;
            }
        }

        private static void Fill<T>(IList<T> list, List<object> items)
        {
            list.Clear();
            foreach (var item in items)
            {
                list.Add((T)item);
            }
        }

        private static Type ItemType(Type type)
        {
            if (type.IsArray)
            {
                return null;
            }
            var list = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IList<>)
                ? type
                : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>));
            return list?.GetGenericArguments()[0];
        }

        private static bool IsStorable(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type == typeof(string) || type == typeof(byte[]) || type == typeof(decimal)
                || type == typeof(DateTimeOffset) || typeof(RealmObject).IsAssignableFrom(type)
                || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(RealmInteger<>));
        }
    }

    /// <summary>
    /// The IQueryable of All&lt;T&gt;(): LINQ operators build on it, and each run evaluates them
    /// with LINQ to Objects over the objects stored at that moment.
    /// </summary>
    internal sealed class Results<T> : IOrderedQueryable<T>, IQueryProvider, Results.IBindable
    {
        private readonly Store store;
        private readonly Expression expression;

        internal Results(Store store, Expression expression)
        {
            this.store = store;
            this.expression = expression;
        }

        public Type ElementType => typeof(T);

        public Expression Expression => expression ?? Expression.Constant(this);

        public IQueryProvider Provider => this;

        public IQueryable CreateQuery(Expression e) => Results.Linq.CreateQuery(Results.Bind(e));

        public IQueryable<TElement> CreateQuery<TElement>(Expression e) => new Results<TElement>(store, e);

        public object Execute(Expression e) => Results.Linq.Execute(Results.Bind(e));

        public TResult Execute<TResult>(Expression e) => Results.Linq.Execute<TResult>(Results.Bind(e));

        /// <summary>
        /// Each enumeration copies the stored objects of T under the store's lock, and LINQ to
        /// Objects then runs every operator over that copy in memory, so any operator works here.
        /// Realm instead translates queries into its own engine and throws NotSupportedException
        /// for operators it cannot translate.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return expression == null
                ? store.Snapshot<T>().GetEnumerator()
                : Results.Linq.CreateQuery<T>(Results.Bind(expression)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public Expression Bound()
        {
            return expression == null
                ? Expression.Constant(store.Snapshot<T>().AsQueryable(), typeof(IQueryable<T>))
                : Results.Bind(expression);
        }
    }

    internal static class Results
    {
        internal static readonly IQueryProvider Linq = new EnumerableQuery<object>(Array.Empty<object>());

        internal interface IBindable
        {
            Expression Bound();
        }

        /// <summary>Puts the current stored objects in place of each query root.</summary>
        internal static Expression Bind(Expression expression) => new Binder().Visit(expression);

        private sealed class Binder : ExpressionVisitor
        {
            protected override Expression VisitConstant(ConstantExpression node)
            {
                return node.Value is IBindable query ? query.Bound() : node;
            }
        }
    }
}
