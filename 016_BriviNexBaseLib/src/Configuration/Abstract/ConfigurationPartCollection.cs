/*
 * Holds configuration objects of any type in a keyed collection, where each item's key is the full
 * name of its runtime type. Lookups work by full type name, by generic type argument, or by
 * unqualified type name; the last one scans the items in order. Equality and hashing compare the
 * contained elements, and cloning goes through the copy constructor. XML serialization writes each
 * item polymorphically inside an "Elements" sequence and reads them back into the collection
 * through SetRange. The explicit COM interface members turn null strings into "" before they
 * delegate to the public members.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Reflection;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.ComponentModel.Internal;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel;
using BriviNex.BaseLib.Collections.ObjectModel.Extensions;
using BriviNex.BaseLib.Collections.ObjectModel.Internal;
using BriviNex.BaseLib.Configuration.Abstract.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;

#pragma warning disable CS0618

namespace BriviNex.BaseLib.Configuration.Abstract
{
    /// <summary>
    /// A collection of untyped configuration parts, keyed by their full type names.
    /// </summary>
    [Description("A collection of untyped configuration parts, keyed by their full type names.")]
    [DisplayName("Configuration Part Collection")]
    [Designable]
    [Guid("78173FD0-5146-498B-A111-A14521BEEEC3")]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ComTypes._ConfigurationPartCollection))]
    [Serializable]
    [TypeConverter(typeof(ThisTypeConverter))]
    [Instances("BriviNex.BaseLibFactory.Configuration.ConfigurationPartCollectionInstances, BriviNex.BaseLibFactory, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [EditorParameter(typeof(Design.CollectionEditorParameters), "AttemptToClone", true)]
    [EditorParameter(typeof(Design.CollectionEditorParameters), "SizeFactorName", "Large")]
    [EditorParameter(typeof(Design.CollectionEditorParameters), "SupportAddRemove", false)]
    [EditorParameter(typeof(Design.CollectionEditorParameters), "SupportOrdering", false)]
    [EditorParameter(typeof(Design.CollectionEditorParameters), "Title", "Configuration Part Collection Editor")]
    #pragma warning disable CS0618
    // ReSharper disable once RedundantExtendsListEntry
    public class ConfigurationPartCollection :
        KeyedCollection2<string, object>, ComTypes._ConfigurationPartCollection, ICloneable, IXmlSerializable
    #pragma warning restore CS0618
    {
        #region Constructors (+any related methods)

        /// <summary>
        /// Standard constructor.
        /// </summary>
        /// <seealso cref="BriviNex.BaseLib.Testing.IDefaultCtorTester"/>
        public ConfigurationPartCollection()
        { }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="configurationPartCollection">The collection whose items are to be copied.</param>
        /// <seealso cref="BriviNex.BaseLib.Testing.ICopyCtorTester"/>
        public ConfigurationPartCollection([ItemNotNull, NotNull] ConfigurationPartCollection configurationPartCollection)
            : base(Diagnostics.Always.PassThroughAllNonNull(configurationPartCollection, nameof(configurationPartCollection)))
        { }

        /// <summary>
        /// Constructor with an enumeration of initial elements.
        /// </summary>
        public ConfigurationPartCollection([ItemNotNull, NotNull] IReadOnlyList<object> list)
            : base(Diagnostics.Always.PassThroughAllNonNull(list, nameof(list)))
        { }

        #endregion

        #region Equality

        // Both operands must be null or contain no null items. The static object.Equals then
        // returns true for two nulls and false for exactly one null; otherwise it calls the
        // Equals(object) override on the left operand.
        public static bool operator ==([ItemNotNull, CanBeNull] ConfigurationPartCollection left, [ItemNotNull, CanBeNull] ConfigurationPartCollection right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));

            return Equals(left, right);
        }

        // This is the exact negation of the == path, with the same null-item checks, so the two
        // operators cannot disagree.
        public static bool operator !=([ItemNotNull, CanBeNull] ConfigurationPartCollection left, [ItemNotNull, CanBeNull] ConfigurationPartCollection right)
        {
            Always.RequiresNullOrAllNotNull(left, nameof(left));
            Always.RequiresNullOrAllNotNull(right, nameof(right));

            return !Equals(left, right);
        }

        // The cheap checks run first (null gives false, the same reference gives true). Only then
        // does it fall through to the element-by-element comparison in the private Equals.
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            if (// ReSharper disable once PossibleUnintendedReferenceComparison
                ReferenceEquals(this, obj))
                return true;
            // The pattern test also accepts subclasses of this collection, so a derived instance
            // with the same contents compares equal.
            if (obj is not ConfigurationPartCollection objAsCollection)
                return false;
            return Equals(objAsCollection);
        }

        // The hash is built from the elements' own hash codes. Collections that Equals treats as
        // equal through ContentEquals should therefore hash alike, as long as the elements hash
        // consistently with their equality.
        public override int GetHashCode()
        {
            return BriviNex.BaseLib.Collections.Generic.Internal.Extensions.IEnumerableExtension.HashCodeOfElements(this,
                false);
        }

        #endregion

        #region Cloning

        /// <summary>
        /// Clone the object with a deep copy.
        /// </summary>
        // ReSharper disable once MemberHidesInterfaceMember
        public virtual object Clone()
        {
            // The copy is built by DeepClone, which runs the copy constructor, so the new
            // collection gets the same items under the same keys.
            return DeepClone();
        }

        #endregion

        #region Finding

        /// <summary>
        /// Finds a configuration part given its full type name.
        /// </summary>
        /// <param name="typeName">Type name to find.</param>
        /// <returns>The configuration part object corresponding to the requested type name; null if not found.</returns>
        /// <remarks>
        /// <para><paramref name="typeName"/> is a <see cref="Type"/>.<see cref="System.Reflection.MemberInfo.FullName"/>, not property name.</para>
        /// </remarks>
        /// <seealso cref="Find{TConfiguration}"/>
        /// <seealso cref="FindByName(string,bool)"/>
        [Description("Finds a configuration part given its full type name.")]
        [CanBeNull]
        public object Find([NotNull] string typeName)
        {
            // A null name is rejected, while an empty string is an ordinary key. It simply finds
            // nothing unless some type's full name is empty.
            Always.RequiresNotNull(typeName, nameof(typeName));

            // A missing key yields null instead of the exception a plain indexer lookup would
            // throw.
            return TryGetValue(typeName, out var result) ? result : null;
        }

        /// <summary>
        /// Finds a configuration part given its type.
        /// </summary>
        /// <typeparam name="TConfiguration">Type of the configuration object to find. </typeparam>
        /// <returns>The configuration part object corresponding to the requested type; null if not found.</returns>
        /// <seealso cref="FindByName(string,bool)"/>
        [CanBeNull]
        public TConfiguration Find<TConfiguration>()
        {
            // Because keys are runtime full names, only an item whose type is exactly
            // TConfiguration matches. An item of a derived type is stored under the derived type's
            // name and is not returned here. On a miss, the null result is cast to TConfiguration.
            return (TConfiguration) Find(typeof(TConfiguration).FullName);
        }

        /// <summary>
        /// Finds a configuration part given its unqualified name (without namespace), case-sensitive.
        /// </summary>
        /// <param name="name">Unqualified name of the type.</param>
        /// <returns>The configuration part object corresponding to the requested type name; null if not found.</returns>
        /// <seealso cref="Find{TConfiguration}"/>
        /// <seealso cref="Find(string)"/>
        /// <seealso cref="FindByName(string,bool)"/>
        [CanBeNull]
        public object FindByName([NotNull] string name)
        {
            // This overload is the case-sensitive form; it passes ignoreCase = false to the
            // two-argument overload.
            Always.RequiresNotNull(name, nameof(name));

            return FindByName(name, false);
        }

        /// <summary>
        /// Finds a configuration part given its unqualified name (without namespace).
        /// </summary>
        /// <param name="name">Unqualified name of the type.</param>
        /// <param name="ignoreCase">If true, the search is case-insensitive.</param>
        /// <returns>The configuration part object corresponding to the requested type name; null if not found.</returns>
        /// <seealso cref="Find{TConfiguration}"/>
        /// <seealso cref="Find(string)"/>
        /// <seealso cref="FindByName(string)"/>
        [Description("Finds a configuration part given its unqualified name.")]
        [CanBeNull]
        public object FindByName([NotNull] string name, bool ignoreCase)
        {
            Always.RequiresNotNull(name, nameof(name));

            // This is a linear scan in enumeration order that compares GetType().Name, which has
            // no namespace, using an ordinal comparison. If A.Settings and B.Settings are both
            // stored, FindByName("Settings") returns whichever one is enumerated first. With
            // ignoreCase set, "settings" would also match.
            return this.FirstOrDefault((o) =>
                {
                    return string.Equals(o.GetType().Name, name,
                        ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
                });

        }

        #endregion

        #region CLR object identity

        /// <summary>
        /// Returns the <see cref="String"/> equivalent of this collection.
        /// </summary>
        public override string ToString()
        {
            // The output is a fixed "Configuration parts:" prefix followed by the
            // count-and-elements text from ToStringWithCount. That text uses the current culture
            // and the FirstElement formatting parameters.
            return $"Configuration parts: {this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement)}";
        }

        #endregion

        #region IXmlSerializable

        [ComVisible(false)]
        public virtual XmlSchema GetSchema()
        {
            // It returns null, so no inline schema is supplied.
            return null;
        }

        [ComVisible(false)]
        public virtual void ReadXml(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // MoveToContent skips whitespace and declarations so the reader sits on the wrapper
            // element before its emptiness is tested.
            reader.MoveToContent();
            // IsEmptyElement has to be captured before ReadStartElement, because that call moves
            // the reader past the start tag.
            var isEmptyElement = reader.IsEmptyElement;
            reader.ReadStartElement();

            // A self-closing wrapper such as <X/> has no content and no end tag. Calling
            // ReadXmlElement or ReadEndElement there would read past the element, so both are
            // skipped and the items are left as they were.
            if (!isEmptyElement)
            {
                this.ReadXmlElement(reader);
                reader.ReadEndElement();
            }
        }

        [ComVisible(false)]
        public virtual void WriteXml(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));
            // Only the element's content is written here. The caller that drives IXmlSerializable
            // writes the wrapper start and end tags, which matches what ReadXml consumes.
            this.WriteXmlElement(writer);
        }

        #endregion

        #region COM-visible interfaces

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        object ComTypes._ConfigurationPartCollection.this[string key]
        {
            // A null key from a COM client becomes "", so the lookup goes through the normal
            // indexer with an empty key instead of a null one.
            get => this[key ?? ""];
        }

        System.Collections.IEnumerator ComTypes._ConfigurationPartCollection.GetEnumerator()
        {
            // This exposes the collection's own enumerator through the non-generic IEnumerator
            // that the COM interface declares.
            return this.GetEnumerator();
        }

        bool ComTypes._ConfigurationPartCollection.Remove(string key)
        {
            return Remove(key ?? "");
        }

        object ComTypes._ConfigurationPartCollection.Find(string typeName)
        {
            return Find(typeName ?? "");
        }

        object ComTypes._ConfigurationPartCollection.FindByName(string name, bool ignoreCase)
        {
            return FindByName(name ?? "", ignoreCase);
        }

        [ElementsNotNull]
        BriviNex.BaseLib.Collections.ComTypes._ElasticVector ComTypes._ConfigurationPartCollection.ToList()
        {
            // The items are first copied into a new array by ToArray, so this is a snapshot of the
            // contents at the time of the call.
            return new ElasticVector(this.ToArray());
        }

        #endregion

        #region Overridden virtual methods

        /// <summary>
        /// Extracts the key from the specified element.
        /// </summary>
        protected override string GetKeyForItem(object item)
        {
            // Null items are rejected because there is no runtime type to take a key from.
            Always.RequiresNotNull(item, nameof(item));
            // An item of type Foo.Bar.Settings is stored under "Foo.Bar.Settings". This is why
            // Find expects full names and FindByName compares only the short Name.
            return item.GetType().FullName;
        }

        #endregion

        #region Implementation

        protected virtual void ReadXmlElement([NotNull] XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            // It reads the "Elements" list, falling back to an empty list when the element is
            // absent. Each "Element" child is deserialized polymorphically, so the runtime type
            // recorded in the XML is rebuilt. The resulting items are handed to SetRange.
            this.SetRange(reader.DeserializeListOrEmpty<object>("Elements", XmlNs,
                (xmlReader) => xmlReader.PolymorphicDeserializeNotNull<object>("Element", XmlNs)));
        }

        protected virtual void WriteXmlElement([NotNull] XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            // It writes the "Elements" wrapper only when there is at least one item. Each item is
            // written polymorphically as an "Element" so ReadXmlElement can restore its concrete
            // type. An empty collection writes nothing, and reading that back gives an empty list.
            writer.SerializeSequenceIfNotEmpty("Elements", XmlNs, this, (xmlWriter, data) =>
                xmlWriter.PolymorphicSerializeNotNull("Element", XmlNs, data));
        }

        #endregion

        #region Implementation

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

        #region Cloning

        [ItemNotNull, NotNull]
        private ConfigurationPartCollection DeepClone()
        {
            // Cloning is just the copy constructor applied to this instance.
            return new ConfigurationPartCollection(this);
        }

        #endregion

        #region Equality

        private bool Equals([ItemNotNull, NotNull] ConfigurationPartCollection other)
        {
            // The comparison is delegated to the ContentEquals extension. The public
            // Equals(object) has already excluded null and other types before this is reached.
            return this.ContentEquals(other);
        }

        #endregion

        #region More overridden virtual functions

        Type ComTypes._ConfigurationPartCollection.GetType()
        {
            // The COM interface receives the object's runtime type, so a subclass reports its own
            // type rather than this base class.
            return this.GetType();
        }

        bool ComTypes._ConfigurationPartCollection.TryGetValue(string key, out object item)
        {
            // Unlike the other COM members, this one passes the key to the base TryGetValue
            // unchanged, with no null-to-"" mapping.
            return base.TryGetValue(key, out item);
        }

        #endregion

        #endregion

        #region Nested classes

        private class ThisTypeConverter : RevertToDefaultConvertToStringTypeConverter
        {
            #region Constructor

            /// <summary>
            /// It passes a CollectionConverter to the RevertToDefaultConvertToStringTypeConverter
            /// base class. This nested converter is the one named by the TypeConverter attribute on
            /// the collection class.
            /// </summary>
            public ThisTypeConverter()
                : base(new CollectionConverter())
            { }

            #endregion

        }

        #endregion
    }
}
