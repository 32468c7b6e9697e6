/*
 * A keyed collection of monitored item argument objects, indexed by an integer handle, built on
 * the generic Dictionary with value equality, XML serialization and a COM-facing interface layered
 * on top. Equality and hashing look at contents rather than identity, so two separately built
 * dictionaries with matching entries compare equal. ReadXml and WriteXml both use DictionaryEntry
 * elements, so XML written by one can be read back by the other. The explicit interface members
 * take and return plain objects for COM clients and cast them to the typed dictionary calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections.Generic.Extensions;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Represents a dictionary of OPC-UA monitored item argument objects, keyed by monitored item handle.
    /// </summary>
    [Description("A dictionary of OPC-UA monitored item argument objects, keyed by monitored item handle.")]
    [DisplayName("AlleRo Monitored Item Arguments Dictionary")]
    [Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(_EasyUAMonitoredItemArgumentsDictionary))]
    [ElementsCanBeNull]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [System.CLSCompliant(true)]
    [System.Serializable]
    [Guid("06DB93B8-53BA-4921-8052-E7AE67154806")]
    [Instances("BriviNex.EasyOpcFactory.UA.OperationModel.EasyUAMonitoredItemArgumentsDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Instances(typeof(EasyUAMonitoredItemArgumentsDictionary))]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class EasyUAMonitoredItemArgumentsDictionary : Dictionary<int, EasyUAMonitoredItemArguments>, _EasyUAMonitoredItemArgumentsDictionary, IXmlSerializable
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public EasyUAMonitoredItemArgumentsDictionary()
        {
        }

        /// <summary>
        /// Constructor. Creates a new dictionary containing the specified objects.
        /// </summary>
        /// <param name="dictionary">
        /// Dictionary from which its elements are initially copied in the new dictionary.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAMonitoredItemArgumentsDictionary([ElementsCanBeNull, NotNull] IDictionary<int, EasyUAMonitoredItemArguments> dictionary)
        : base(Always.PassThroughNonNull(dictionary, nameof(dictionary)))
        {
        }

        /// <summary>
        /// Constructor. Creates a new dictionary containing the specified objects.
        /// </summary>
        /// <param name="collection">
        /// Collection from which its elements are initially copied in the new collection.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        public EasyUAMonitoredItemArgumentsDictionary([NotNull] IEnumerable<KeyValuePair<int, EasyUAMonitoredItemArguments>> collection)
        {
            // The null check runs before any entries are copied, so a null argument fails with
            // ArgumentNullException instead of an error from inside the copy loop.
            Always.RequiresNotNull(collection, nameof(collection));

            // Entries come from a sequence of key/value pairs rather than an IDictionary, so they
            // are added one by one through the AddRange extension and not by the base copy
            // constructor.
            this.AddRange(collection);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public EasyUAMonitoredItemArgumentsDictionary([ValueLimits(0, int.MaxValue)] int capacity)
        : base(capacity)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(System.Runtime.Serialization.SerializationException))]
        private EasyUAMonitoredItemArgumentsDictionary(
             [NotNull] System.Runtime.Serialization.SerializationInfo info,
             System.Runtime.Serialization.StreamingContext context)
        : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }

        /// <summary>
        /// Implements operator ==.
        /// </summary>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] EasyUAMonitoredItemArgumentsDictionary first, [CanBeNull] EasyUAMonitoredItemArgumentsDictionary second)
        {
            // Covers the same instance and also the case where both sides are null, which must
            // count as equal.
            if (ReferenceEquals(first, second))
                return true;

            // The casts to object make these plain reference checks; comparing with == here would
            // call this operator again and recurse without end.
            if ((object) first == null || (object) second == null)
                return false;

            // Both sides are non-null and distinct here, so the comparison is decided by contents
            // through Equals.
            return first.Equals(second);
        }

        /// <summary>
        /// Implements operator !=.
        /// </summary>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] EasyUAMonitoredItemArgumentsDictionary first, [CanBeNull] EasyUAMonitoredItemArgumentsDictionary second)
        {
            // Defined through == so that the two operators can never disagree.
            return !(first == second);
        }

        /// <summary>
        /// An empty dictionary.
        /// </summary>
        [NotNull, ElementsNotNull, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static EasyUAMonitoredItemArgumentsDictionary Empty
        {
            // A new instance is built on every call, so a caller that adds entries to the result
            // cannot change what other callers receive.
            [ThrowsNothing]
            get { return new EasyUAMonitoredItemArgumentsDictionary(); }
        }

        /// <summary>
        /// Determines whether an object is equivalent to this instance.
        /// </summary>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override bool Equals([CanBeNull] object obj)
        {
            // An exact runtime type match is required; because the class is sealed, this accepts
            // only instances of this dictionary type.
            if (obj == null || GetType() != obj.GetType())
                return false;

            EasyUAMonitoredItemArgumentsDictionary other = (EasyUAMonitoredItemArgumentsDictionary) obj;

            // Contents are compared through ContentEquals instead of the reference comparison
            // inherited from the base dictionary.
            return this.ContentEquals(other);
        }

        /// <summary>
        /// Provides a hash code.
        /// </summary>
        [MustUseReturnValue]
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Hashes the keys and the values separately and combines them with XOR, so
            // dictionaries that Equals finds equal by content are meant to give the same hash,
            // unlike the identity-based default.
            return Keys.HashCodeOfElements(false) ^ Values.HashCodeOfElements(false);
        }

#region IXmlSerializable Members

#pragma warning disable 1591

        // Returning null is the usual IXmlSerializable practice when no schema is provided.
        [ThrowsNothing]
        [ComVisible(false)]
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(System.Xml.XmlException))]
        [ComVisible(false)]
        public void ReadXml(System.Xml.XmlReader reader)
        {
            // A null reader is rejected up front with ArgumentNullException.
            Always.RequiresNotNull(reader, nameof(reader));

            reader.MoveToContent();
            // Must be read before ReadStartElement, because after that call the reader is on the
            // next node and the flag no longer describes the wrapper element.
            bool isEmpty = reader.IsEmptyElement;
            // Consumes the wrapper element that the caller's serializer wrote around the output of
            // WriteXml.
            reader.ReadStartElement();
            // An empty wrapper such as a self-closing tag has no end tag, so ReadEndElement is
            // called only for a non-empty wrapper.
            if (!isEmpty)
            {
                // Each child element is one entry; the loop stops once the reader reaches the
                // wrapper's end tag.
                while (reader.IsStartElement())
                {
                    var entry = reader.DeserializeNotNull<BaseLib.Collections.Generic.Internal.DictionaryEntry<int, EasyUAMonitoredItemArguments>>();
                    // Dictionary.Add throws ArgumentException if the XML repeats a key, so a
                    // document with duplicate handles fails partway and keeps the entries read so
                    // far.
                    Add(entry.Key, entry.Value);
                }
                reader.ReadEndElement();
            }
        }

        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(ArgumentNullException))]
        [ComVisible(false)]
        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // A null writer is rejected up front with ArgumentNullException.
            Always.RequiresNotNull(writer, nameof(writer));

            // Only the entries are written, each as a DictionaryEntry; the wrapper element is
            // written by the caller, which matches what ReadXml consumes.
            foreach (BaseLib.Collections.Generic.Internal.DictionaryEntry<int, EasyUAMonitoredItemArguments> entry in this)
                writer.Serialize(entry);
        }

#pragma warning restore 1591

#endregion

        #region ComTypes.__EasyUAMonitoredItemArgumentsDictionary

        [Throws(typeof(ArgumentNullException))]
        void _EasyUAMonitoredItemArgumentsDictionary.Add(int key, object item)
        {
            // A null item is rejected, so COM callers cannot store a null value, even though the
            // typed Add accepts one.
            Always.RequiresNotNull(item, nameof(item));

            // An item of any other type fails this cast with InvalidCastException before anything
            // is added.
            Add(key, (EasyUAMonitoredItemArguments) item);
        }

        [ThrowsNothing]
        System.Collections.IEnumerator _EasyUAMonitoredItemArgumentsDictionary.GetEnumerator()
        {
            // The non-generic IDictionary enumerator is wrapped in DictionaryEnumerator2 for COM
            // clients instead of exposing the generic KeyValuePair enumerator.
            return new BaseLib.Collections.DictionaryEnumerator2(((System.Collections.IDictionary) this).GetEnumerator());
        }

        bool _EasyUAMonitoredItemArgumentsDictionary.TryGetValue(int key, out object value)
        {
            // Uses the typed lookup; for a missing key, valueTyped holds the default, which is
            // null for this reference type.
            var result = TryGetValue(key, out var valueTyped);
            // The out parameter is always set, to null on a miss, as COM out parameters require.
            value = valueTyped;
            return result;
        }

        [Throws(typeof(System.InvalidCastException))]
        bool _EasyUAMonitoredItemArgumentsDictionary.ContainsValue(object value)
        {
            // A null value casts to null and is looked up as a null entry; only a non-null value
            // of the wrong type throws.
            return ContainsValue((EasyUAMonitoredItemArguments) value); // May throw InvalidCastException.
        }


        System.Type _EasyUAMonitoredItemArgumentsDictionary.GetType()
        {
            // Calls the ordinary object GetType, which COM clients cannot reach on their own, and
            // returns the runtime type of the dictionary.
            return GetType();
        }

        #endregion ComTypes.__EasyUAMonitoredItemArgumentsDictionary
    } // class EasyUAMonitoredItemArgumentsDictionary
} // namespace BriviNex.EasyOpc.UA.OperationModel
