using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.UA.OperationModel
{
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

    /// <summary>
    /// A dictionary of OPC-UA monitored item argument objects, keyed by monitored item handle.
    /// </summary>
    /// <threadsafety static="true" instance="false"/>
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ComTypes._EasyUAMonitoredItemArgumentsDictionary))]
    [Guid("06DB93B8-53BA-4921-8052-E7AE67154806")]
    [ComVisible(true)]
    [Serializable]
    [Description("A dictionary of OPC-UA monitored item argument objects, keyed by monitored item handle.")]
    [Designable]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUAMonitoredItemArgumentsDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Instances(typeof(EasyUAMonitoredItemArgumentsDictionary))]
    [CLSCompliant(true)]
    [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
    [SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class EasyUAMonitoredItemArgumentsDictionary : Dictionary<Int32, EasyUAMonitoredItemArguments>, ComTypes._EasyUAMonitoredItemArgumentsDictionary, IXmlSerializable
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public EasyUAMonitoredItemArgumentsDictionary()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public EasyUAMonitoredItemArgumentsDictionary([NotNull] IDictionary<Int32, EasyUAMonitoredItemArguments> dictionary)
            : base(dictionary)
        {
            // The base constructor copies the entries before this check runs, so a null argument
            // is rejected by the base class first.
            ContractUtils.RequiresNotNull(dictionary, "dictionary");
        }

        /// <summary>
        /// Initializes a new instance of the dictionary with the specified initial capacity.
        /// </summary>
        public EasyUAMonitoredItemArgumentsDictionary(Int32 capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// Construct from deserialized data, i.e. for (remoted) streaming.
        /// </summary>
        protected EasyUAMonitoredItemArgumentsDictionary(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // Entries are restored by the base constructor from the serialization data; this
            // constructor adds no state of its own.
            ContractUtils.RequiresNotNull(info, "info");
        }

        /// <summary>
        /// Equality operator.
        /// </summary>
        // ReSharper disable once JetBrains.Annotations.AnnotationConflictInHierarchy
        public static bool operator ==([CanBeNull] EasyUAMonitoredItemArgumentsDictionary attributeValueDictionary1,
            [CanBeNull] EasyUAMonitoredItemArgumentsDictionary attributeValueDictionary2)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(attributeValueDictionary1, attributeValueDictionary2))
                return true;

            // If one is null, but not both, return false.
            if ((Object)attributeValueDictionary1 == null || (Object)attributeValueDictionary2 == null)
                return false;

            // Return true if the fields match.
            return attributeValueDictionary1.Equals(attributeValueDictionary2);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        // ReSharper disable once JetBrains.Annotations.AnnotationConflictInHierarchy
        public static bool operator !=([CanBeNull] EasyUAMonitoredItemArgumentsDictionary attributeValueDictionary1,
            [CanBeNull] EasyUAMonitoredItemArgumentsDictionary attributeValueDictionary2)
        {
            // Defined through == so both operators always agree, including when either side is
            // null.
            return !(attributeValueDictionary1 == attributeValueDictionary2);
        }

        /// <summary>
        /// Gets a new empty dictionary.
        /// </summary>
        [NotNull]
        public static EasyUAMonitoredItemArgumentsDictionary Empty
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<EasyUAMonitoredItemArgumentsDictionary>();

                // A new instance on every call, so a caller that adds entries to it never changes
                // what later callers get.
                return new EasyUAMonitoredItemArgumentsDictionary();
            }
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current dictionary.
        /// </summary>
        /// <param name="obj">The object to compare with the current dictionary.</param>
        /// <returns>True if the specified object is equal to the current dictionary; otherwise, false.</returns>
        public override Boolean Equals([CanBeNull] Object obj)
        {
            // If parameter is null, a fortiori, return false.
            if (obj == null)
                return false;

            // If it's not the same exact type of object (e.g. derived class) return false.
            if (this.GetType() != obj.GetType())
                return false;

            // We need to cast the object to an actual instance of the type to continue.
            // If we got here, we know the object is of the correct type so we can continue.
            EasyUAMonitoredItemArgumentsDictionary other = (EasyUAMonitoredItemArgumentsDictionary)obj;

            // Return true if the fields match.
            return Count == other.Count && this.All(pair =>
            {
                EasyUAMonitoredItemArguments otherValue;
                return other.TryGetValue(pair.Key, out otherValue) && Object.Equals(pair.Value, otherValue);
            });
        }

        /// <summary>
        /// Returns a hashcode of the <see cref="EasyUAMonitoredItemArgumentsDictionary"/> object.
        /// </summary>
        /// <returns>
        /// Hash code of the object.
        /// </returns>
        [SuppressMessage(
            "BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers", MessageId = "System.Collections.Generic.Dictionary`2<System.Int32,BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments>.Keys")]
        [SuppressMessage(
            "BriviNex.Design", "CX1005:GetHashCodeOnBaseMembers", MessageId = "System.Collections.Generic.Dictionary`2<System.Int32,BriviNex.EasyOpc.UA.OperationModel.EasyUAMonitoredItemArguments>.Values")]
        public override Int32 GetHashCode()
        {
            // Return the XOR of the hashcodes of all items.
            return Keys.HashCodeOfElements() ^ Values.HashCodeOfElements();
        }

        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        public XmlSchema GetSchema()
        {
            // Allowed to return null.
            return null;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public void ReadXml(XmlReader reader)
        {
            NoContract.RequiresNotNull(reader, "reader");

            // Skips whitespace, comments and the XML declaration so that IsEmptyElement refers to
            // the dictionary element itself.
            reader.MoveToContent();
            // This must be read before ReadStartElement, which consumes the start tag. A
            // self-closing element has no end tag, so ReadEndElement must not be called for it.
            Boolean wasEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!wasEmpty)
            {
                // Each child element holds one key/value pair. The loop stops at the dictionary's
                // closing tag.
                while (reader.IsStartElement())
                {
                    // Deserialize a pair, then add it.
                    DictionaryEntry<Int32, EasyUAMonitoredItemArguments> dictionaryEntry = reader.DeserializeNotNull<DictionaryEntry<Int32, EasyUAMonitoredItemArguments>>();
                    // Add throws on a duplicate key, so XML that repeats a handle fails the whole
                    // read instead of keeping the last value.
                    Add(dictionaryEntry.Key, dictionaryEntry.Value);
                }

                // Consumes the closing tag so the reader is left just past this element for the
                // caller.
                reader.ReadEndElement();
            }
        }

        void ComTypes._EasyUAMonitoredItemArgumentsDictionary.Add(Int32 key, Object item)
        {
            // A COM item that is not an EasyUAMonitoredItemArguments fails the cast and throws. A
            // null item is stored as a null value.
            Add(key, (EasyUAMonitoredItemArguments)item);
        }

        IEnumerator ComTypes._EasyUAMonitoredItemArgumentsDictionary.GetEnumerator()
        {
            ContractUtils.EnsuresNotNullResult<IEnumerator>();

            // The cast selects the interface enumerator, which COM can consume as a plain
            // IEnumerator of key/value pairs.
            return ((IDictionary<Int32, EasyUAMonitoredItemArguments>)this).GetEnumerator();
        }

        Boolean ComTypes._EasyUAMonitoredItemArgumentsDictionary.TryGetValue(Int32 key, out Object value)
        {
            EasyUAMonitoredItemArguments tempValue;
            // An out parameter of type Object cannot bind to a typed variable directly, so the
            // typed result goes through a local.
            Boolean tempResult = TryGetValue(key, out tempValue);
            // On a missing key the local holds null, so COM callers receive null together with
            // false.
            value = tempValue;

            return tempResult;
        }
    }
}
