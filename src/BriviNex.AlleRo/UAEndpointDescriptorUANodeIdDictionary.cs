using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.Collections.Generic.Internal;
using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.ComTypes;

namespace BriviNex.EasyOpc.UA
{
    #region Dictionary
    /// <summary>
    /// A dictionary of OPC UA endpoint descriptors and node IDes.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This is a dictionary where the key is an <see cref="UAEndpointDescriptor"/> object, and the value is a <see cref="UANodeId"/> object.
    /// </para>
    /// </remarks>
#if !BRIVINEX_EASYOPC_BCB
    [ComDefaultInterface(typeof(_UAEndpointDescriptorUANodeIdReadOnlyDictionary))]
#endif
    [Description("This is a dictionary where the key is an OPC UA endpoint descriptor, and the value is a an OPC UA node ID.")]
    [Designable]
    [DisplayName("OPC-UA Endpoint Descriptor OPC-UA Node ID Dictionary")]
    [ElementsCanBeNull]
    [Serializable]
#if !BRIVINEX_EASYOPC_BCB
    [TypeConverter(typeof(ExpandableObjectConverter))]
#endif
    [Guid("E42458F2-34A7-4A87-9F6C-8CB98A5C3859")]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Instances(typeof(UAEndpointDescriptorUANodeIdDictionary))]
    [Instances(@"BriviNex.EasyOpcFactory.UA.UAEndpointDescriptorUANodeIdDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAEndpointDescriptorUANodeIdDictionary :
        Dictionary<UAEndpointDescriptor, UANodeId>,
        _UAEndpointDescriptorUANodeIdReadOnlyDictionary,
        IXmlSerializable
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointDescriptorUANodeIdDictionary"/> object.
        /// </summary>
        public UAEndpointDescriptorUANodeIdDictionary()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointDescriptorUANodeIdDictionary"/> object.
        /// </summary>
        /// <param name="dictionary">
        /// Another dictionary to get the contents of this one from.
        /// </param>
        /// <remarks>
        /// The new dictionary will not contain the same object as the argument,
        /// but will contain identical contents.
        /// </remarks>
        public UAEndpointDescriptorUANodeIdDictionary(
            [NotNull] [ElementsCanBeNull] IDictionary<UAEndpointDescriptor, UANodeId> dictionary)
            : base(Always.PassThroughNonNull(dictionary, nameof(dictionary)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAEndpointDescriptorUANodeIdDictionary"/> object.
        /// </summary>
        /// <param name="capacity">
        /// The initial number of elements that the <see cref="UAEndpointDescriptorUANodeIdDictionary"/> object
        /// that the new <see cref="UAEndpointDescriptorUANodeIdDictionary"/> object can contain.
        /// </param>
        public UAEndpointDescriptorUANodeIdDictionary(int capacity)
            : base(capacity)
        {
        }
        #endregion

        #region Protected constructors
        private UAEndpointDescriptorUANodeIdDictionary(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }
        #endregion

        #region Declarations - Operators
        /// <summary>
        /// Determines whether the first dictionary is contentwise equal to
        /// the second.
        /// </summary>
        /// <param name="first">The first dictionary.</param>
        /// <param name="second">The second dictionary.</param>
        /// <returns>
        /// <b>true</b> if the first dictionary is contentwise equal to the second; otherwise, <b>false</b>.
        /// </returns>
        /// <remarks>
        /// Two dictionaries are content-wise equal, if they are either both <b>null</b>
        /// or both non-<b>null</b> and have the same counts and contents.
        /// </remarks>
        public static bool operator ==(
            [CanBeNull] UAEndpointDescriptorUANodeIdDictionary first, [CanBeNull] UAEndpointDescriptorUANodeIdDictionary second)
        {
            if (ReferenceEquals(first, second))
                return true;
            if (first is null || second is null)
                return false;
            return first.Equals(second);
        }

        /// <summary>
        /// Determines whether the first dictionary is contentwise not equal to
        /// the second.
        /// </summary>
        /// <param name="first">The first dictionary.</param>
        /// <param name="second">The second dictionary.</param>
        /// <returns>
        /// <b>true</b> if the first dictionary is contentwise not equal to the second; otherwise, <b>false</b>.
        /// </returns>
        /// <remarks>
        /// Two dictionaries are content-wise equal, if they are either both <b>null</b>
        /// or both non-<b>null</b> and have the same counts and contents.
        /// </remarks>
        public static bool operator !=(
            [CanBeNull] UAEndpointDescriptorUANodeIdDictionary first, [CanBeNull] UAEndpointDescriptorUANodeIdDictionary second)
        {
            return !(first == second);
        }
        #endregion

        #region Declarations - Static members
        /// <summary>
        /// Gets an empty instance of the <see cref="UAEndpointDescriptorUANodeIdDictionary"/> class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        public static UAEndpointDescriptorUANodeIdDictionary Empty => new UAEndpointDescriptorUANodeIdDictionary();
        #endregion

        #region Declarations - Overridden object methods
        /// <summary>Determines whether the specified object is content-wise equal to the current object.</summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns><b>true</b> if the specified object is equal to the current object; otherwise, <b>false</b>.</returns>
        [MustUseReturnValue]
        public override bool Equals([CanBeNull] object obj)
        {
            if (obj is null || GetType() != obj.GetType())
                return false;
            var other = (UAEndpointDescriptorUANodeIdDictionary) obj;
            return this.ContentEquals(other);
        }

        /// <summary>Serves as a hash function for a particular type. A <see cref="GetHashCode"/>
        /// method is suitable for use in hashing algorithms and data structures like a hash table.</summary>
        /// <returns>The hash code.</returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            return Keys.HashCodeOfElements() ^ Values.HashCodeOfElements();
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current <see cref="object"/>.
        /// </summary>
        /// <returns>A <see cref="string"/> that represents the current <see cref="object"/>.</returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            return $"Application Ids: {this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement)}";
        }
        #endregion

        #region IXmlSerializable interface implementation
        [ComVisible(false)]
        public XmlSchema GetSchema()
        {
            return null;
        }

        [ComVisible(false)]
        public void ReadXml(XmlReader reader)
        {
            Always.RequiresNotNull(reader, nameof(reader));

            reader.MoveToContent();
            bool isEmpty = reader.IsEmptyElement; // check for an empty dictionary
            reader.ReadStartElement(); // move past the start element
            if (!isEmpty)
            {
                // read and add all elements
                while (reader.IsStartElement())
                {
                    // read the key-value pair
                    var desereg = reader.DeserializeNotNull<DictionaryEntry<UAEndpointDescriptor, UANodeId>>();
                    UAEndpointDescriptor key = desereg.Key;
                    UANodeId value = desereg.Value;

                    // add it only if it does not contain null
                    if (key is not null && value is not null)
                        base.Add(key, value);
                }
                // step through the end element
                reader.ReadEndElement();
            }
        }

        [ComVisible(false)]
        public void WriteXml(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, nameof(writer));

            foreach (var item in this)
            {
                var entry = (DictionaryEntry<UAEndpointDescriptor, UANodeId>)item;
                writer.Serialize(entry);
            }
        }
        #endregion

        #region _UAEndpointDescriptorUANodeIdReadOnlyDictionary interface implementation
        #region _UAEndpointDescriptorUANodeIdReadOnlyDictionary members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        UANodeId _UAEndpointDescriptorUANodeIdReadOnlyDictionary.this[object key]
        {
            get
            {
                Always.RequiresNotNull(key, nameof(key));
                return this[(UAEndpointDescriptor)key];
            }
        }

        bool _UAEndpointDescriptorUANodeIdReadOnlyDictionary.ContainsKey(object key)
        {
            Always.RequiresNotNull(key, nameof(key));
            return ContainsKey((UAEndpointDescriptor)key);
        }

        System.Collections.IEnumerator _UAEndpointDescriptorUANodeIdReadOnlyDictionary.GetEnumerator()
        {
            return new DictionaryEnumerator2(((System.Collections.IDictionary)this).GetEnumerator());
        }

        bool _UAEndpointDescriptorUANodeIdReadOnlyDictionary.TryGetValue(
            object key, out object value)
        {
            Always.RequiresNotNull(key, nameof(key));

            bool result = TryGetValue((UAEndpointDescriptor)key, out UANodeId valueValue);
            value = valueValue;
            return result;
        }

        bool _UAEndpointDescriptorUANodeIdReadOnlyDictionary.ContainsValue(object value)
        {
            return ContainsValue((UANodeId)value);
        }
        #endregion

        #region _Object members

        Type _UAEndpointDescriptorUANodeIdReadOnlyDictionary.GetType()
        {
            return GetType();
        }
        #endregion

        #endregion
    }
    #endregion
}
