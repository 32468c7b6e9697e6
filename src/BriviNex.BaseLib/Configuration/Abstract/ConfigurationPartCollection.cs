using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Configuration.Abstract.ComTypes;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Configuration.Abstract
{
/// <summary>
/// A collection of untyped configuration parts, keyed by their full type names.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[Description("A collection of untyped configuration parts, keyed by their full type names.")]
[Designable]
[DisplayName("Configuration Part Collection")]
[EditorParameter(typeof(CollectionEditorParameters), "AttemptToClone", true)]
[EditorParameter(typeof(CollectionEditorParameters), "SizeFactorName", "Large")]
[EditorParameter(typeof(CollectionEditorParameters), "SupportAddRemove", false)]
[EditorParameter(typeof(CollectionEditorParameters), "SupportOrdering", false)]
[EditorParameter(typeof(CollectionEditorParameters), "Title", "Configuration Part Collection Editor")]
[Guid("78173FD0-5146-498B-A111-A14521BEEEC3")]
#region Tester-related attributes
[Instances("BriviNex.BaseLibFactory.Configuration.ConfigurationPartCollectionInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
#endregion Tester-related attributes
[TypeConverter(typeof(ConfigurationPartCollection.ThisTypeConverter))]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_ConfigurationPartCollection))]
[ComVisible(true)]
public class ConfigurationPartCollection : KeyedCollection2<string, object>,

    _ConfigurationPartCollection, ICloneable,
    IXmlSerializable

{
    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationPartCollection"/> class.
    /// </summary>
    public ConfigurationPartCollection()
    {
    }

    /// <summary>
    /// A copy constructor.
    /// </summary>
    /// <param name="configurationPartCollection">
    /// The <see cref="ConfigurationPartCollection"/> object where data are copied from.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="configurationPartCollection"/> is <b>null</b>.</exception>
    /// <exception cref="ArgumentException"><paramref name="configurationPartCollection"/> contains element that is a <b>null</b> reference.</exception>
    public ConfigurationPartCollection([ItemNotNull, NotNull] ConfigurationPartCollection configurationPartCollection)
        : base(Always.PassThroughAllNonNull(configurationPartCollection, nameof(configurationPartCollection)))
    {
    }

    /// <summary>
    /// A constructor that initializes the collection from a list.
    /// </summary>
    /// <param name="list">
    /// List to use to initialize the collection.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="list"/> is <b>null</b>.</exception>
    /// <exception cref="ArgumentException"><paramref name="list"/> contains a <b>null</b> element.</exception>
    public ConfigurationPartCollection([ItemNotNull, NotNull] IReadOnlyList<object> list)
        : base(Always.PassThroughAllNonNull(list, nameof(list)))
    {
    }

    /// <summary>
    /// Implements the operator ==.
    /// </summary>
    public static bool operator ==([CanBeNull, ItemNotNull] ConfigurationPartCollection left,
        [CanBeNull, ItemNotNull] ConfigurationPartCollection right)
    {
        // Both operands are validated before comparing, so a collection holding a null element
        // throws here instead of comparing unequal.
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));
        return Equals(left, right);
    }

    /// <summary>
    /// Implements the operator !=.
    /// </summary>
    public static bool operator !=([CanBeNull, ItemNotNull] ConfigurationPartCollection left,
        [CanBeNull, ItemNotNull] ConfigurationPartCollection right)
    {
        Always.RequiresNullOrAllNotNull(left, nameof(left));
        Always.RequiresNullOrAllNotNull(right, nameof(right));
        return !Equals(left, right);
    }

    /// <summary>
    /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
    /// </summary>
    /// <returns>
    /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
    /// </returns>
    /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>. </param>
    public override bool Equals(object obj)
    {
        // Reference equality short-circuits the content comparison; any object that is not a
        // ConfigurationPartCollection, including a derived generic instance's unrelated types,
        // compares unequal.
        return (obj != null) && (ReferenceEquals(this, obj) || (obj is ConfigurationPartCollection && Equals((ConfigurationPartCollection) obj)));
    }

    /// <summary>
    /// Serves as a hash function for a particular type.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object"/>.
    /// </returns>
    public override int GetHashCode()
    {
        // The hash is built from the elements, so it changes whenever the content changes; a
        // collection used as a dictionary key must not be modified afterwards.
        return this.HashCodeOfElements(false);
    }

    /// <summary>
    /// Creates a deep copy of the current object.
    /// </summary>
    /// <returns>
    /// A deep copy of the current object.
    /// </returns>
    public virtual object Clone()
    {
        // The copy goes through the copy constructor, so the clone holds the same part objects
        // unless the base constructor copies them itself.
        return DeepClone();
    }

    /// <summary>
    /// Finds a configuration part given its full type name.
    /// </summary>
    /// <param name="typeName">
    /// Type name.
    /// </param>
    /// <returns>
    /// Configuration part; or <b>null</b> if not found.
    /// </returns>
    /// <exception cref="ArgumentNullException"><paramref name="typeName"/> is <b>null</b>.</exception>
    [Description("Finds a configuration part given its full type name.")]
    [CanBeNull]
    public object Find([NotNull] string typeName)
    {
        Always.RequiresNotNull(typeName, nameof(typeName));

        // A missing key yields null rather than an exception, so callers cannot tell a missing
        // part from a lookup they need to retry.
        return TryGetValue(typeName, out object result) ? result : null;
    }

    /// <summary>
    /// Finds a configuration part given the type.
    /// </summary>
    /// <typeparam name="TConfiguration">
    /// The type of the configuration part.
    /// </typeparam>
    /// <returns>
    /// Configuration part; or <b>null</b> if not found.
    /// </returns>
    [CanBeNull]
    public TConfiguration Find<TConfiguration>()
    {
        // The key is the full type name, so a part whose runtime type derives from TConfiguration
        // is not found; a found part of another type would make this cast throw.
        return (TConfiguration) Find(typeof(TConfiguration).FullName!);
    }

    /// <summary>
    /// Finds a configuration part given its unqualified name.
    /// </summary>
    /// <param name="name">
    /// Type name.
    /// </param>
    /// <returns>
    /// Configuration part; or <b>null</b> if not found.
    /// </returns>
    /// <exception cref="ArgumentNullException"><paramref name="name"/> is <b>null</b>.</exception>
    [CanBeNull]
    public object FindByName([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));

        return FindByName(name, false);
    }

    /// <summary>
    /// Finds a configuration part given its unqualified name.
    /// </summary>
    /// <param name="name">
    /// Type name.
    /// </param>
    /// <param name="ignoreCase">
    /// <b>true</b> to ignore case when searching the name; otherwise, <b>false</b>.
    /// </param>
    /// <returns>
    /// Configuration part; or <b>null</b> if not found.
    /// </returns>
    /// <exception cref="ArgumentNullException"><paramref name="name"/> is <b>null</b>.</exception>
    [Description("Finds a configuration part given its unqualified name.")]
    [CanBeNull]
    public object FindByName([NotNull] string name, bool ignoreCase)
    {
        Always.RequiresNotNull(name, nameof(name));

        // This is a linear scan over the short type name, so two parts from different namespaces
        // with the same name return whichever comes first in order.
        return this
            .FirstOrDefault(o =>
                string.Equals(o.GetType().Name, name,
                    ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal)
            );
    }

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </returns>
    public override string ToString()
    {
        // Uses the current culture, so the text can differ between machines and must not be parsed
        // back.
        return "Configuration parts: " + this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement);
    }

    /// <summary>
    /// This method is reserved and should not be used.
    /// </summary>
    /// <returns>
    /// Always returns <b>null</b>.
    /// </returns>
    [ComVisible(false)]
    public virtual System.Xml.Schema.XmlSchema GetSchema()
    {
        // IXmlSerializable requires this member; returning null tells the serializer no schema is
        // supplied.
        return null!;
    }

    /// <summary>
    /// Converts an object into its XML representation.
    /// </summary>
    /// <param name="reader">
    /// XML reader that reads the XML stream.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="reader"/> is <b>null</b>.</exception>
    [ComVisible(false)]
    public virtual void ReadXml(XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));

        // Skips whitespace and declarations so IsEmptyElement is read on the real element.
        reader.MoveToContent();
        // Captured before ReadStartElement, which moves past the element; an empty element like
        // <X/> has no end tag to read.
        bool isEmptyElement = reader.IsEmptyElement;
        reader.ReadStartElement();
        if (!isEmptyElement)
        {
            ReadXmlElement(reader);
            reader.ReadEndElement();
        }
    }

    /// <summary>
    /// Converts an object into its XML representation.
    /// </summary>
    /// <param name="writer">
    /// XML writer that writes the XML stream.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="writer"/> is <b>null</b>.</exception>
    [ComVisible(false)]
    public virtual void WriteXml(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        WriteXmlElement(writer);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    object _ConfigurationPartCollection.this[string key]
    {
        // COM callers may pass null; it is mapped to the empty string so the lookup fails as a
        // missing key instead of an ArgumentNullException.
        get => this[key ?? ""];
    }

    IEnumerator _ConfigurationPartCollection.GetEnumerator()
    {
        return GetEnumerator();
    }

    bool _ConfigurationPartCollection.Remove(string key)
    {
        // Null from COM is mapped to the empty string, so removal returns false instead of
        // throwing.
        return Remove(key ?? "");
    }

    object? _ConfigurationPartCollection.Find(string typeName)
    {
        return Find(typeName ?? "");
    }

    object? _ConfigurationPartCollection.FindByName(string name, bool ignoreCase)
    {
        return FindByName(name ?? "", ignoreCase);
    }

    [ElementsNotNull]
    _ElasticVector _ConfigurationPartCollection.ToList()
    {
        // Returns a snapshot array, so changes to the collection after the call are not reflected
        // in the returned vector.
        return new ElasticVector(this.ToArray());
    }

    Type _ConfigurationPartCollection.GetType()
    {
        return GetType();
    }

    bool _ConfigurationPartCollection.TryGetValue(string key, out object? item)
    {
        // The out value is copied into the nullable out parameter because the interface signature
        // differs from the base method's.
        bool result = TryGetValue(key, out object value);
        item = value;
        return result;
    }

    /// <summary>
    /// Gets the key for the specified item.
    /// </summary>
    protected override string GetKeyForItem(object item)
    {
        Always.RequiresNotNull(item, nameof(item));

        // The key is the runtime type's full name, so at most one part per concrete type can be
        // stored; adding a second instance of the same type conflicts on the key.
        return item.GetType().FullName!;
    }

    /// <summary>
    /// Deserializes XML element from a reader.
    /// </summary>
    protected virtual void ReadXmlElement([NotNull] XmlReader reader)
    {
        Always.RequiresNotNull(reader, nameof(reader));

        // SetRange replaces the whole content; a missing Elements element yields an empty list, so
        // reading clears the collection.
        this.SetRange(reader.DeserializeListOrEmpty("Elements", XmlNs,
            xmlReader =>
                xmlReader.PolymorphicDeserializeNotNull<object>("Element", XmlNs))
        );
    }

    /// <summary>
    /// Serializes XML element into a writer.
    /// </summary>
    protected virtual void WriteXmlElement([NotNull] XmlWriter writer)
    {
        Always.RequiresNotNull(writer, nameof(writer));

        // No Elements element is written for an empty collection, which ReadXmlElement reads back
        // as empty.
        writer.SerializeSequenceIfNotEmpty("Elements", XmlNs, this,
            (xmlWriter, data) => xmlWriter.PolymorphicSerializeNotNull("Element", XmlNs, data));
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs
    {
        [ExcludeFromCodeCoverage]
        get => this.DataContractStaticNamespace();
    }

    [ItemNotNull, NotNull]
    private ConfigurationPartCollection DeepClone()
    {
        return new(this);
    }

    private bool Equals([ItemNotNull, NotNull] ConfigurationPartCollection other)
    {
        return KeyedCollectionExtension.ContentEquals(this, other);
    }

    // Wraps CollectionConverter so string conversion falls back to the default behaviour.
    private class ThisTypeConverter : RevertToDefaultConvertToStringTypeConverter
    {
        public ThisTypeConverter()
            : base(new CollectionConverter())
        {
        }
    }
}

/// <summary>
/// A collection of configuration parts of TConfiguration (type parameter) type, keyed by their full type names.
/// </summary>
[Serializable]
[ComVisible(false)]
[Description("A collection of configuration parts of TConfiguration (type parameter) type, keyed by their full type names.")]
[Designable]
[DisplayName("Configuration Part Collection")]
public class ConfigurationPartCollection<TConfiguration> : ConfigurationPartCollection
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationPartCollection"/> class.
    /// </summary>
    public ConfigurationPartCollection()
    {
    }

    /// <summary>
    /// A copy constructor.
    /// </summary>
    /// <param name="configurationPartCollection">
    /// The <see cref="ConfigurationPartCollection{TConfiguration}"/> object where data are copied from.
    /// </param>
    /// <exception cref="ArgumentNullException"><paramref name="configurationPartCollection"/> is <b>null</b>.</exception>
    /// <exception cref="ArgumentException"><paramref name="configurationPartCollection"/> contains element that is a <b>null</b> reference.</exception>
    public ConfigurationPartCollection([ItemNotNull, NotNull] ConfigurationPartCollection<TConfiguration> configurationPartCollection)
        : base(Always.PassThroughAllNonNull(configurationPartCollection, nameof(configurationPartCollection)))
    {
    }

    /// <summary>
    /// Creates a deep copy of the current object.
    /// </summary>
    /// <returns>
    /// A deep copy of the current object.
    /// </returns>
    public override object Clone()
    {
        return DeepClone();
    }

    [ItemNotNull, NotNull]
    private ConfigurationPartCollection<TConfiguration> DeepClone()
    {
        return new(this);
    }
}
}
