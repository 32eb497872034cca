// Stand-in for the EPLAN API property values (Eplan.EplApi.DataModel): PropertyValue, AnyPropertyId
// and the property lists of every object, stored by id (or by name where src/ never uses an id)
// and index.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Eplan.EplApi.Base;

namespace Eplan.EplApi.DataModel
{
    public partial struct AnyPropertyId
    {
        internal string Key;
        short index;
        internal AnyPropertyId(string key) { Key = key; }
        public static implicit operator AnyPropertyId(int id) => new AnyPropertyId(id.ToString(CultureInfo.InvariantCulture));
        public int AsInt => int.TryParse(Key, out int i) ? i : 0;
        public static bool operator ==(AnyPropertyId a, AnyPropertyId b) => a.Key == b.Key;
        public static bool operator !=(AnyPropertyId a, AnyPropertyId b) => a.Key != b.Key;
        public override bool Equals(object o) => o is AnyPropertyId a && a.Key == Key;
        public override int GetHashCode() => (Key ?? "").GetHashCode();
        public override string ToString() => Key;
    }

    /// <summary>A property's value. Read from a list, it also knows its place, so that
    /// <c>list.NAME[index] = value</c> writes back to that list.</summary>
    public partial class PropertyValue
    {
        internal string Value;              // null = empty
        internal PropertyList Owner;
        internal string Key;

        public PropertyValue() { }
        internal PropertyValue(string value) { Value = value; }

        public bool IsEmpty => string.IsNullOrEmpty(Value);

        public PropertyValue this[int index]
        {
            get => Owner == null ? new PropertyValue() : Owner.Get(Key, index);
            set => Owner?.Set(Key, index, value);
        }

        public override string ToString() => Value ?? "";
        public int ToInt() => int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : (int)ToDouble();
        public double ToDouble() => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0;
        public bool ToBool() => IsTrue(Value);
        public MultiLangString ToMultiLangString() => MultiLangString.Of(Value ?? "");
        /// <summary>A flag as the project file and the settings write it: "1" (or "true").</summary>
        internal static bool IsTrue(string s) => s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);

        public static implicit operator PropertyValue(string s) => new PropertyValue(s);
        public static implicit operator PropertyValue(int i) => new PropertyValue(i.ToString(CultureInfo.InvariantCulture));
        public static implicit operator PropertyValue(double d) => new PropertyValue(d.ToString(CultureInfo.InvariantCulture));
        public static implicit operator PropertyValue(MultiLangString m) => new PropertyValue(m?.GetAsString());
        public static implicit operator string(PropertyValue p) => p?.ToString();
        public static implicit operator int(PropertyValue p) => p.ToInt();
        public static implicit operator double(PropertyValue p) => p.ToDouble();
        public static implicit operator bool(PropertyValue p) => p.ToBool();

        public static bool operator ==(PropertyValue a, PropertyValue b) => (a?.Value ?? "") == (b?.Value ?? "");
        public static bool operator !=(PropertyValue a, PropertyValue b) => !(a == b);
        public static bool operator ==(PropertyValue a, string b) => a?.ToString() == b;
        public static bool operator !=(PropertyValue a, string b) => !(a == b);
        public static bool operator ==(PropertyValue a, int b) => a?.Value != null && a.ToInt() == b;
        public static bool operator !=(PropertyValue a, int b) => !(a == b);
        public override bool Equals(object o) => o is PropertyValue p && p == this;
        public override int GetHashCode() => (Value ?? "").GetHashCode();
    }

    /// <summary>Every object's property list: values by key (an id number, or a name where the id
    /// is not known) and index. The named members of all lists live here, so every list has them.</summary>
    public partial class PropertyList
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();
        internal StorableObject Parent;

        public PropertyList() { }

        /// <summary>Names whose EPLAN id src/ also uses as a number (marked [Id(n)]): both reach one value.</summary>
        static Dictionary<string, int> idOfName;
        internal static Dictionary<string, int> IdOfName => idOfName ?? (idOfName = BuildIds());
        static Dictionary<string, int> BuildIds()
        {
            var d = new Dictionary<string, int>();
            foreach (var p in typeof(PropertyList).GetProperties())
                foreach (IdAttribute a in p.GetCustomAttributes(typeof(IdAttribute), false)) d[p.Name] = a.Id;
            return d;
        }

        internal static string KeyOf(string nameOrId) =>
            IdOfName.TryGetValue(nameOrId, out int id) ? id.ToString(CultureInfo.InvariantCulture) : nameOrId;

        internal static string Slot(string key, int index) => index == 0 ? key : key + "#" + index.ToString(CultureInfo.InvariantCulture);

        internal virtual PropertyValue Get(string key, int index)
        {
            Values.TryGetValue(Slot(key, index), out string v);
            return new PropertyValue(v) { Owner = this, Key = key };
        }

        internal virtual void Set(string key, int index, PropertyValue value)
        {
            if ((object)value == null || value.Value == null) Values.Remove(Slot(key, index));
            else Values[Slot(key, index)] = value.Value;
        }

        /// <summary>Named member: <c>public PropertyValue NAME { get => N(); set => N(value); }</c></summary>
        protected PropertyValue N([CallerMemberName] string name = null) => Get(KeyOf(name), 0);
        protected void N(PropertyValue value, [CallerMemberName] string name = null) => Set(KeyOf(name), 0, value);

        public PropertyValue this[AnyPropertyId id] { get => Get(id.Key, 0); set => Set(id.Key, 0, value); }
        public PropertyValue this[AnyPropertyId id, int index] { get => Get(id.Key, index); set => Set(id.Key, index, value); }
        public PropertyValue this[string name] { get => Get(KeyOf(name), 0); set => Set(KeyOf(name), 0, value); }

        public PropertyValue get_Property(string name) => this[name];
        public PropertyValue get_Property(AnyPropertyId id) => this[id];
        public PropertyValue get_Property(AnyPropertyId id, int index) => this[id, index];
        public void set_Property(AnyPropertyId id, PropertyValue value) => this[id] = value;
        public void set_Property(AnyPropertyId id, int index, PropertyValue value) => this[id, index] = value;

        internal IEnumerable<KeyValuePair<string, string>> All => Values;
        internal void CopyFrom(Dictionary<string, string> other) { foreach (var kv in other) Values[kv.Key] = kv.Value; }
        /// <summary>True when the other list holds every value of this one (a filter's test).</summary>
        internal bool IsSubsetOf(PropertyList other) => Values.All(kv => other.Values.TryGetValue(kv.Key, out string v) && v == kv.Value);
    }

    [AttributeUsage(AttributeTargets.Property)]
    internal sealed class IdAttribute : Attribute { public readonly int Id; public IdAttribute(int id) { Id = id; } }

    /// <summary>A placed function's INSTANCE_XCOORD/YCOORD are its location; its name is its device
    /// tag followed by its terminal or pin designation (20030), however that is set.</summary>
    public partial class FunctionPropertyList : FunctionBasePropertyList
    {
        internal override void Set(string key, int index, PropertyValue value)
        {
            base.Set(key, index, value);
            if (key == "20030") (Parent as FunctionBase)?.Rename();
        }
        internal override PropertyValue Get(string key, int index)
        {
            if (Parent is Placement p && p.Page != null && (key == "INSTANCE_XCOORD" || key == "INSTANCE_YCOORD"))
                return new PropertyValue((key == "INSTANCE_XCOORD" ? p.Location.X : p.Location.Y).ToString(CultureInfo.InvariantCulture)) { Owner = this, Key = key };
            return base.Get(key, index);
        }
    }
    public partial class FunctionBasePropertyList : PropertyList { }
    public partial class PagePropertyList : PropertyList { }
    public partial class ProjectPropertyList : PropertyList { }
    public partial class LocationPropertyList : PropertyList { }
    /// <summary>An article reference shows its part's master data (ARTICLE_*) and its count where it
    /// holds no value of its own.</summary>
    public partial class ArticleReferencePropertyList : PropertyList
    {
        internal override PropertyValue Get(string key, int index)
        {
            var v = base.Get(key, index);
            if (!v.IsEmpty || !(Parent is ArticleReference a) || a.Project == null) return v;
            if (key == KeyOf("ARTICLEREF_COUNT")) return new PropertyValue(a.Count.ToString(CultureInfo.InvariantCulture)) { Owner = this, Key = key };
            var part = a.Project.parts.FirstOrDefault(p => p.PartNr == a.PartNr);
            return part != null && part.Properties.Values.TryGetValue(Slot(key, index), out string s) ? new PropertyValue(s) { Owner = this, Key = key } : v;
        }
    }
    public partial class ArticlePropertyList : PropertyList { }
    public partial class ConnectionPropertyList : PropertyList { }
    public partial class PlacementPropertyList : PropertyList { }
}
