// Stand-in for Enterprise Architect's automation interface: the base of the model objects, each one row of
// the model file that is read when fetched and written on Update() (a new one is inserted then).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace EA
{
    public abstract class RowObject
    {
        protected readonly Repository Repository;
        internal readonly string Table;
        internal readonly string Key;
        private readonly string _guidColumn;
        private Dictionary<string, object> _columns = new Dictionary<string, object>();

        internal RowObject(Repository repository, string table, string key, string guidColumn = null)
        {
            Repository = repository;
            Table = table;
            Key = key;
            _guidColumn = guidColumn;
        }

        public abstract ObjectType ObjectType { get; }

        internal int Id => Int(Key);

        internal void Fill(Dictionary<string, object> row)
        {
            _columns = row;
        }

        protected string Str(string column) => _columns.TryGetValue(column, out var value) ? Repository.Text(value) : "";

        protected int Int(string column) => int.TryParse(Str(column), out var value) ? value : 0;

        protected void Set(string column, object value) => _columns[column] = value;

        /// <summary>The stored stereotype after its last "::"; StereotypeEx and FQStereotype give it whole.</summary>
        protected string StereotypeName => Str("Stereotype").Split(new[] { "::" }, StringSplitOptions.None).Last();

        protected Collection Children<T>(Func<T> create, string where, Func<string, string, T> addNew) where T : RowObject
        {
            return new Collection(() => Repository.Load(create, where, Id), (name, type) => addNew(name, type));
        }

        protected Collection Empty() => new Collection(() => new List<RowObject>(), (name, type) => null);

        /// <summary>
        /// Always returns true in this stub, unlike EA, which returns false on failure; here a
        /// failing SQL statement throws out of Update instead.
        /// </summary>
        public virtual bool Update()
        {
            if (_guidColumn != null && Str(_guidColumn) == "") Set(_guidColumn, Repository.NewGuid());
            var columns = _columns.Keys.Where(c => c != Key).ToList();
            var values = columns.Select(c => _columns[c]).ToArray();
            if (Id == 0)
            {
                Set(Key, Repository.Insert($"INSERT INTO {Table} ({string.Join(", ", columns)}) VALUES ({string.Join(", ", columns.Select((c, i) => "@p" + i))})", values));
            }
            else
            {
                Repository.Run($"UPDATE {Table} SET {string.Join(", ", columns.Select((c, i) => c + " = @p" + i))} WHERE {Key} = @p{columns.Count}", values.Concat(new object[] { Id }).ToArray());
            }
            return true;
        }

        /// <summary>Reads the row again.</summary>
        public void Refresh()
        {
            if (Id == 0) return;
            var row = Repository.Select($"SELECT * FROM {Table} WHERE {Key} = @p0", Id).FirstOrDefault();
            if (row != null) _columns = row;
        }

        internal void Delete()
        {
            Repository.Run($"DELETE FROM {Table} WHERE {Key} = @p0", Id);
        }

        /// <summary>
        /// Always empty here, unlike EA, which gives the text of the object's last error.
        /// </summary>
        public string GetLastError() => "";
    }

    /// <summary>Stand-in for EA's collection: a list of the owner's rows, read when the owner hands it out.</summary>
    public class Collection : IEnumerable
    {
        private readonly Func<IEnumerable<RowObject>> _load;
        private readonly Func<string, string, RowObject> _addNew;
        private List<RowObject> _items;

        internal Collection(Func<IEnumerable<RowObject>> load, Func<string, string, RowObject> addNew)
        {
            _load = load;
            _addNew = addNew;
            Refresh();
        }

        public short Count => (short)_items.Count;

        public dynamic GetAt(short index) => _items[index];

        /// <summary>A new object of the owner, saved by its Update().</summary>
        public dynamic AddNew(string name, string type) => _addNew(name, type);

        public void Refresh()
        {
            _items = _load().ToList();
        }

        public void DeleteAt(short index, bool refresh)
        {
            _items[index].Delete();
            if (refresh) Refresh();
        }

        public IEnumerator GetEnumerator() => _items.GetEnumerator();
    }
}
