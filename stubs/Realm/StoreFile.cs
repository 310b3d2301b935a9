// Stand-in for Realm: the file that keeps a store between runs, <data folder>/<database path>, in the
// app's data folder (Xamarin.Essentials' FileSystem.AppDataDirectory, as Plugin.Settings' file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Realms
{
    internal sealed partial class Store
    {
        private const byte Null = 0, Bytes = 20, Time = 21, Link = 22, List = 23, Integer = 24;
        private string file;

        /// <summary>The file of the database path: a relative path lies in the app's data folder.</summary>
        private static string FileOf(string databasePath) => Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, databasePath);

        /// <summary>
        /// Reads the file of the path, if there is one: its schema version and its rows, each with an
        /// instance of its type bound to the realm. Rows of types that cannot be found are left out.
        /// </summary>
        internal void Load(string databasePath, Realm realm)
        {
            file = FileOf(databasePath);
            if (!File.Exists(file))
            {
                return;
            }
            using var reader = new BinaryReader(File.OpenRead(file));
            // The stored schema version is read, but no property is compared with the model. Names
            // the type no longer has are ignored by Restore, and properties missing from the file
            // keep the new instance's values. Realm instead throws RealmMigrationNeededException
            // when the schema changed without a migration.
            SchemaVersion = reader.ReadUInt64();
            var rows = new List<Row>();
            var read = new List<(Row Row, Dictionary<string, object> Values)>();
            for (var tableCount = reader.ReadInt32(); tableCount > 0; tableCount--)
            {
                var type = Type.GetType(reader.ReadString(), false);
                for (var rowCount = reader.ReadInt32(); rowCount > 0; rowCount--)
                {
                    var hasKey = reader.ReadBoolean();
                    var key = ReadValue(reader);
                    var values = new Dictionary<string, object>();
                    for (var count = reader.ReadInt32(); count > 0; count--)
                    {
                        values[reader.ReadString()] = ReadValue(reader);
                    }
                    if (type == null)
                    {
                        rows.Add(null);
                        continue;
                    }
                    var row = new Row(this, Table(type)) { HasKey = hasKey, Key = key };
                    row.Object = (RealmObject)Activator.CreateInstance(type, true);
                    row.Object.Bind(row, realm);
                    Insert(row);
                    rows.Add(row);
                    read.Add((row, values));
                }
            }
            // Links are restored once every row is there: woven models hold rows, others instances.
            foreach (var (row, values) in read)
            {
                var info = ModelInfo.Get(row.Object.GetType());
                var resolved = values.ToDictionary(v => v.Key, v => Resolve(v.Value, rows, info.Helper == null));
                if (info.Helper != null)
                {
                    foreach (var value in resolved)
                    {
                        row.Values[value.Key] = value.Value;
                    }
                }
                else
                {
                    info.Restore(row.Object, resolved);
                }
            }
        }

        /// <summary>Writes the store to its file (a temporary file first, then moved over it).</summary>
        internal void Save()
        {
            Scrub();
            var ids = new Dictionary<Row, int>();
            foreach (var row in tables.Values.SelectMany(t => t.Rows))
            {
                ids[row] = ids.Count;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            var temporary = file + ".tmp";
            // The file is in this stub's own BinaryWriter layout of tags, type names and row
            // numbers. Realm cannot open it, since Realm keeps its data in its own .realm file
            // format.
            using (var writer = new BinaryWriter(File.Create(temporary)))
            {
                writer.Write(SchemaVersion);
                writer.Write(tables.Count);
                foreach (var pair in tables)
                {
                    var info = ModelInfo.Get(pair.Key);
                    writer.Write(pair.Key.FullName + ", " + pair.Key.Assembly.GetName().Name);
                    writer.Write(pair.Value.Rows.Count);
                    foreach (var row in pair.Value.Rows)
                    {
                        writer.Write(row.HasKey);
                        WriteValue(writer, row.Key, ids);
                        var values = info.Helper != null ? row.Values.ToList() : info.Named(row.Object);
                        writer.Write(values.Count);
                        foreach (var value in values)
                        {
                            writer.Write(value.Key);
                            WriteValue(writer, value.Value, ids);
                        }
                    }
                }
            }
            File.Move(temporary, file, true);
        }

        private static void WriteValue(BinaryWriter writer, object value, Dictionary<Row, int> ids)
        {
            switch (value)
            {
                case null:
                    writer.Write(Null);
                    break;
                case Row _:
                case RealmObject _:
                    if (RowOf(value) is Row row && ids.TryGetValue(row, out var id))
                    {
                        writer.Write(Link);
                        writer.Write(id);
                    }
                    else
                    {
                        writer.Write(Null);
                    }
                    break;
                case List<object> items:
                    // Objects no longer stored drop out of the list.
                    var kept = items.Where(i => !(i is Row || i is RealmObject) || RowOf(i) is Row linked && ids.ContainsKey(linked)).ToList();
                    writer.Write(List);
                    writer.Write(kept.Count);
                    kept.ForEach(item => WriteValue(writer, item, ids));
                    break;
                case byte[] bytes:
                    writer.Write(Bytes);
                    writer.Write(bytes.Length);
                    writer.Write(bytes);
                    break;
                case DateTimeOffset time:
                    writer.Write(Time);
                    writer.Write(time.Ticks);
                    writer.Write(time.Offset.Ticks);
                    break;
                case var _ when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(RealmInteger<>):
                    writer.Write(Integer);
                    WriteValue(writer, value.GetType().GetField("value", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(value), ids);
                    break;
                default:
                    // Primitives, decimal and string: their type code and invariant text (doubles round-trip).
                    writer.Write((byte)Convert.GetTypeCode(value));
                    writer.Write(Convert.ToString(value, CultureInfo.InvariantCulture));
                    break;
            }
        }

        private static object ReadValue(BinaryReader reader)
        {
            var tag = reader.ReadByte();
            switch (tag)
            {
                case Null:
                    return null;
                case Link:
                    return new LinkTo { Id = reader.ReadInt32() };
                case List:
                    var items = new List<object>();
                    for (var count = reader.ReadInt32(); count > 0; count--)
                    {
                        items.Add(ReadValue(reader));
                    }
                    return items;
                case Bytes:
                    return reader.ReadBytes(reader.ReadInt32());
                case Time:
                    return new DateTimeOffset(reader.ReadInt64(), TimeSpan.FromTicks(reader.ReadInt64()));
                case Integer:
                    var value = ReadValue(reader);
                    return Activator.CreateInstance(typeof(RealmInteger<>).MakeGenericType(value.GetType()), value);
                default:
                    return Convert.ChangeType(reader.ReadString(), (TypeCode)tag, CultureInfo.InvariantCulture);
            }
        }

        private static Row RowOf(object item) => item as Row ?? (item as RealmObject)?.Row;

        /// <summary>A link as read, to the row of that number; links to rows left out are dropped.</summary>
        private static object Resolve(object value, List<Row> rows, bool asObjects)
        {
            if (value is List<object> items)
            {
                return items.Where(i => !(i is LinkTo l) || rows[l.Id] != null).Select(i => Resolve(i, rows, asObjects)).ToList();
            }
            if (value is LinkTo link)
            {
                var row = rows[link.Id];
                return asObjects ? row?.Object : row;
            }
            return value;
        }

        private sealed class LinkTo
        {
            internal int Id;
        }
    }
}
