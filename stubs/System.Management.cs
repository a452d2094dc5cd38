// Stand-in for System.Management (WMI), which only Windows has (the framework's own throws
// PlatformNotSupportedException here): the types and members that TorviTor and its wrappers in
// src/wmi use. Every query, association, read and method call is answered by the WMI face of the
// Hyper-V host stand-in (HyperVStandIn.HyperVWmi), namespace root\virtualization\v2.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using HyperVStandIn;

namespace System.Management
{
    /// <summary>
    /// Imitates System.Management over an in-memory Hyper-V host: object paths are split as plain
    /// strings, and reads, queries, associations and method calls all go to HyperVWmi, with an
    /// object made from a keyed path read on its first property access.
    /// </summary>
    public enum TextFormat
    {
        Mof = 0,
        CimDtd20 = 1,
        WmiDtd20 = 2
    }

    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ObjectGetOptions { }

    public class PutOptions { }

    public class InvokeMethodOptions { }

    public class EnumerationOptions
    {
        public bool EnsureLocatable { get; set; }
    }

    /// <summary>
    /// A WMI object path: \\server\namespace:Class.Key="value", or any trailing part of it.
    /// </summary>
    public class ManagementPath
    {
        private string _path;

        public ManagementPath() : this(null) { }

        public ManagementPath(string path)
        {
            _path = path ?? string.Empty;
        }

        public string Path
        {
            get { return _path; }
            set { _path = value ?? string.Empty; }
        }

        // The colon that ends the namespace comes before any quoted key value.
        private int NamespaceEnd
        {
            get { int colon = _path.IndexOf(':'), quote = _path.IndexOf('"'); return quote >= 0 && colon > quote ? -1 : colon; }
        }

        public string NamespacePath
        {
            get { int colon = NamespaceEnd; return colon < 0 ? string.Empty : _path.Substring(0, colon); }
            set { _path = value + (RelativePath.Length == 0 ? string.Empty : ":" + RelativePath); }
        }

        public string RelativePath
        {
            get { int colon = NamespaceEnd; return colon < 0 ? _path : _path.Substring(colon + 1); }
        }

        public string ClassName
        {
            get { string relative = RelativePath; int dot = relative.IndexOf('.'); return dot < 0 ? relative : relative.Substring(0, dot); }
            set { string ns = NamespacePath; _path = (ns.Length == 0 ? string.Empty : ns + ":") + value; }
        }

    }

    public class ManagementScope
    {
        public ManagementPath Path { get; set; } = new ManagementPath();
    }

    public class SelectQuery
    {
        public SelectQuery(string className, string condition, string[] selectedProperties)
        {
            ClassName = className;
            Condition = condition;
        }

        public string ClassName { get; }
        public string Condition { get; }
    }

    public class PropertyData
    {
        internal PropertyData(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public class PropertyDataCollection
    {
        private readonly ManagementBaseObject _owner;

        internal PropertyDataCollection(ManagementBaseObject owner)
        {
            _owner = owner;
        }

        /// <summary>The named property, or null when the object has no such property.</summary>
        public PropertyData this[string propertyName] =>
            _owner.Values.TryGetValue(propertyName, out var value) ? new PropertyData(value) : null;
    }

    public class ManagementBaseObject : IDisposable
    {
        internal Dictionary<string, object> ValueTable = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        internal ManagementBaseObject() { }

        internal ManagementBaseObject(string className)
        {
            ValueTable["__CLASS"] = className;
        }

        internal virtual Dictionary<string, object> Values => ValueTable;

        public virtual object this[string propertyName]
        {
            // An unknown property name gives null here, whereas the library throws
            // ManagementException.
            get { return Values.TryGetValue(propertyName, out var value) ? value : null; }
            set { Values[propertyName] = value; }
        }

        public PropertyDataCollection Properties => new PropertyDataCollection(this);

        public ManagementPath ClassPath => new ManagementPath((string)this["__CLASS"]);

        /// <summary>The object as an embedded CIM-XML instance (DTD 2.0), without its system properties.</summary>
        public string GetText(TextFormat format)
        {
            // The format argument is ignored, so even TextFormat.Mof yields this XML rather than
            // MOF text.
            var instance = new XElement("INSTANCE", new XAttribute("CLASSNAME", this["__CLASS"] ?? string.Empty));
            foreach (var property in Values.Where(p => !p.Key.StartsWith("__") && p.Value != null))
            {
                if (property.Value is Array array && !(property.Value is byte[]))
                {
                    instance.Add(new XElement("PROPERTY.ARRAY", new XAttribute("NAME", property.Key),
                        new XAttribute("TYPE", HyperVWmi.CimType(array.GetType().GetElementType())),
                        new XElement("VALUE.ARRAY", array.Cast<object>().Select(item => new XElement("VALUE", HyperVWmi.CimText(item))))));
                }
                else
                {
                    instance.Add(new XElement("PROPERTY", new XAttribute("NAME", property.Key),
                        new XAttribute("TYPE", HyperVWmi.CimType(property.Value.GetType())),
                        new XElement("VALUE", HyperVWmi.CimText(property.Value))));
                }
            }
            return instance.ToString(SaveOptions.DisableFormatting);
        }

        public virtual void Dispose() { }
    }

    public class ManagementObject : ManagementBaseObject
    {
        private bool _bound;
        private ManagementPath _path;

        public ManagementObject(ManagementPath path) : this(null, path, null) { }

        public ManagementObject(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
        {
            Scope = scope ?? new ManagementScope();
            _path = path ?? new ManagementPath();
            _bound = _path.Path.Length == 0 || _path.RelativePath.IndexOf('.') < 0;
        }

        internal ManagementObject(string path, Dictionary<string, object> values)
        {
            Scope = new ManagementScope();
            _path = new ManagementPath(path);
            ValueTable = values;
            _bound = true;
        }

        public ManagementScope Scope { get; set; }

        public virtual ManagementPath Path
        {
            get { return _path; }
            set { _path = value; _bound = false; }
        }

        /// <summary>Reads the object from the host, on first use of an object made from a path.</summary>
        internal override Dictionary<string, object> Values
        {
            get
            {
                if (!_bound)
                    Get();
                return ValueTable;
            }
        }

        /// <summary>Reads the object again from the host.</summary>
        public void Get()
        {
            ValueTable = HyperVWmi.GetObject(_path.Path).ValueTable;
            _bound = true;
        }

        /// <summary>Hyper-V's classes are changed through its services' methods only.</summary>
        public void Put() => throw new ManagementException("Provider is not capable of the attempted operation");

        public void Put(PutOptions options) => Put();

        public void Delete() => throw new ManagementException("Provider is not capable of the attempted operation");

        /// <summary>
        /// Gives an empty object whatever the method name, whereas the library's holds that
        /// method's declared in-parameters.
        /// </summary>
        public ManagementBaseObject GetMethodParameters(string methodName) => new ManagementBaseObject("__PARAMETERS");

        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            return HyperVWmi.Invoke(_path.Path, methodName, inParameters ?? new ManagementBaseObject("__PARAMETERS"));
        }

        public ManagementObjectCollection GetRelated(string relatedClass)
        {
            return new ManagementObjectCollection(HyperVWmi.Related(_path.Path, relatedClass));
        }

        public ManagementObjectCollection GetRelated(string relatedClass, string relationshipClass, string relationshipQualifier,
            string relatedQualifier, string relatedRole, string thisRole, bool classDefinitionsOnly, EnumerationOptions options)
        {
            // The relationship class, roles, qualifiers, classDefinitionsOnly and options are
            // ignored, so only the related class narrows the result, unlike the library.
            return GetRelated(relatedClass);
        }
    }

    public class ManagementClass : ManagementObject
    {
        public ManagementClass(ManagementScope scope, ManagementPath path, ObjectGetOptions options) : base(scope, path, options)
        {
            ValueTable["__CLASS"] = path.ClassName;
        }

        /// <summary>A new, unsaved instance of this class with no properties set.</summary>
        public ManagementObject CreateInstance()
        {
            return new ManagementObject(null, new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase) { ["__CLASS"] = this["__CLASS"] });
        }

        public ManagementObjectCollection GetInstances(EnumerationOptions options)
        {
            return new ManagementObjectCollection(HyperVWmi.Query((string)this["__CLASS"], null));
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly SelectQuery _query;

        public ManagementObjectSearcher(ManagementScope scope, SelectQuery query)
        {
            _query = query;
        }

        public EnumerationOptions Options { get; set; }

        public ManagementObjectCollection Get() => new ManagementObjectCollection(HyperVWmi.Query(_query.ClassName, _query.Condition));
    }

    public class ManagementObjectCollection : ICollection, IEnumerable, IDisposable
    {
        private readonly List<ManagementObject> _objects;

        internal ManagementObjectCollection(IEnumerable<ManagementObject> objects)
        {
            _objects = objects.ToList();
        }

        public int Count => _objects.Count;

        public bool IsSynchronized => false;

        public object SyncRoot => this;

        public void CopyTo(Array array, int index) => ((ICollection)_objects).CopyTo(array, index);

        public ManagementObjectEnumerator GetEnumerator() => new ManagementObjectEnumerator(_objects);

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose() { }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private readonly List<ManagementObject> _objects;
            private int _index = -1;

            internal ManagementObjectEnumerator(List<ManagementObject> objects)
            {
                _objects = objects;
            }

            public ManagementBaseObject Current => _objects[_index];

            object IEnumerator.Current => Current;

            public bool MoveNext() => ++_index < _objects.Count;

            public void Reset() => _index = -1;

            public void Dispose() { }
        }
    }
}
