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
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.ComTypes;

namespace BriviNex.EasyOpc.UA
{
    #region Dictionary
    /// <summary>
    /// A dictionary of OPC UA fields and values.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This is a dictionary where the key is a <see cref="UAAttributeField"/> object, and the value is a
    /// <see cref="ValueResult"/> object.
    /// </para>
    /// </remarks>
#if !BRIVINEX_EASYOPC_BCB
    [ComDefaultInterface(typeof(_UAFieldResultDictionary))]
#endif
    [Description("This is a dictionary where the key is an OPC UA attribute field, and the value is a value result of that field.")]
    [Designable]
    [DisplayName("OPC-UA Field Result Dictionary")]
    [ElementsCanBeNull]
    [Serializable]
#if !BRIVINEX_EASYOPC_BCB
    [TypeConverter(typeof(ExpandableObjectConverter))]
#endif
    [Guid("8BDA3D94-4ABB-445F-B7C2-D7E81CED4025")]
    [CLSCompliant(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [Instances(typeof(UAFieldResultDictionary))]
    [Instances(@"BriviNex.EasyOpcFactory.UA.UAFieldResultDictionaryInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [Tester(@"BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class UAFieldResultDictionary :
        Dictionary<UAAttributeField, ValueResult>,
        _UAFieldResultDictionary,
        IXmlSerializable
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="UAFieldResultDictionary"/> object.
        /// </summary>
        public UAFieldResultDictionary()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAFieldResultDictionary"/> object.
        /// </summary>
        /// <param name="dictionary">
        /// Another dictionary to get the contents of this one from.
        /// </param>
        /// <remarks>
        /// The new dictionary will not contain the same object as the argument,
        /// but will contain identical contents.
        /// </remarks>
        public UAFieldResultDictionary(
            [NotNull] [ElementsCanBeNull] IDictionary<UAAttributeField, ValueResult> dictionary)
            : base(Always.PassThroughNonNull(dictionary, nameof(dictionary)))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UAFieldResultDictionary"/> object.
        /// </summary>
        /// <param name="capacity">
        /// The initial number of elements that the <see cref="UAFieldResultDictionary"/> object
        /// that the new <see cref="UAFieldResultDictionary"/> object can contain.
        /// </param>
        public UAFieldResultDictionary(int capacity)
            : base(capacity)
        {
        }
        #endregion

        #region Protected constructors
        private UAFieldResultDictionary(
            [NotNull] SerializationInfo info, StreamingContext context)
            : base(Check.PassThroughNonNull(info, nameof(info)), context)
        {
        }
        #endregion

        #region Declarations - Operators
        /// <summary>
        /// Determines whether the first dictionary is content-wise equal to the second.
        /// </summary>
        /// <param name="left">The first dictionary.</param>
        /// <param name="right">The second dictionary.</param>
        /// <returns>
        /// <b>true</b> if the first dictionary is content-wise equal to the second; otherwise, <b>false</b>.
        /// </returns>
        /// <remarks>
        /// Two dictionaries are content-wise equal, if they are either both <b>null</b>
        /// or both non-<b>null</b> and have the same counts and contents.
        /// </remarks>
        public static bool operator ==(
            [CanBeNull] UAFieldResultDictionary left, [CanBeNull] UAFieldResultDictionary right)
        {
            if (ReferenceEquals(left, right))
                return true;
            if (left is null || right is null)
                return false;
            return left.Equals(right);
        }

        /// <summary>
        /// Determines whether the first dictionary is content-wise not equal to the second.
        /// </summary>
        /// <param name="left">The first dictionary.</param>
        /// <param name="right">The second dictionary.</param>
        /// <returns>
        /// <b>true</b> if the first dictionary is content-wise not equal to the second; otherwise, <b>false</b>.
        /// </returns>
        /// <remarks>
        /// Two dictionaries are content-wise equal, if they are either both <b>null</b>
        /// or both non-<b>null</b> and have the same counts and contents.
        /// </remarks>
        public static bool operator !=(
            [CanBeNull] UAFieldResultDictionary left, [CanBeNull] UAFieldResultDictionary right)
        {
            return !(left == right);
        }
        #endregion

        #region Declarations - Static members
        /// <summary>
        /// Gets an empty instance of the <see cref="UAFieldResultDictionary"/> class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ElementsNotNull]
        [NotNull]
        public static UAFieldResultDictionary Empty => new UAFieldResultDictionary();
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
            var other = (UAFieldResultDictionary) obj;
            return this.ContentEquals(other);
        }

        /// <summary>Serves as a hash function for a particular type. A <see cref="GetHashCode"/>
        /// method is suitable for use in hashing algorithms and data structures like a hash table.</summary>
        /// <returns>The hash code.</returns>
        [MustUseReturnValue]
        public override int GetHashCode()
        {
            var keys = Keys.HashCodeOfElements();
            var values = Values.HashCodeOfElements();
            return keys ^ values;
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current <see cref="object"/>.
        /// </summary>
        /// <returns>A <see cref="string"/> that represents the current <see cref="object"/>.</returns>
        [MustUseReturnValue]
        public override string ToString()
        {
            return $@"OPC UA field results: {this.ToStringWithCount(CultureInfo.CurrentCulture, ArrayFormattingParameters.FirstElement)}";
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
                    var desereg = reader.DeserializeNotNull<DictionaryEntry<UAAttributeField, ValueResult>>();
                    UAAttributeField key = desereg.Key;
                    ValueResult value = desereg.Value;

                    // add it only if it does not contain null
                    if (key is not null && value is not null)
                        Add(key, value);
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
                var entry = (DictionaryEntry<UAAttributeField, ValueResult>)item;
                writer.Serialize(entry);
            }
        }
        #endregion

        #region _UAFieldResultDictionary interface implementation
        #region _UAFieldResultDictionary members
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ValueResult _UAFieldResultDictionary.this[object key]
        {
            get
            {
                Always.RequiresNotNull(key, nameof(key));
                return this[(UAAttributeField)key];
            }
            set
            {
                Always.RequiresNotNull(key, nameof(key));
                Always.RequiresNotNull(value, nameof(value));
                this[(UAAttributeField) key] = value;
            }
        }

        void _UAFieldResultDictionary.Add(object key, object item)
        {
            Always.RequiresNotNull(key, nameof(key));
            Always.RequiresNotNull(item, nameof(item));

            Add((UAAttributeField) key, (ValueResult)item);
        }

        bool _UAFieldResultDictionary.ContainsKey(object key)
        {
            Always.RequiresNotNull(key, nameof(key));
            return ContainsKey((UAAttributeField)key);
        }

        System.Collections.IEnumerator _UAFieldResultDictionary.GetEnumerator()
        {
            return new DictionaryEnumerator2(((System.Collections.IDictionary) this).GetEnumerator());
        }

        bool _UAFieldResultDictionary.Remove(object key)
        {
            Always.RequiresNotNull(key, nameof(key));
            return Remove((UAAttributeField)key);
        }

        bool _UAFieldResultDictionary.TryGetValue(
            object key, out object value)
        {
            Always.RequiresNotNull(key, nameof(key));

            bool result = TryGetValue((UAAttributeField)key, out ValueResult valueValue);
            value = valueValue;
            return result;
        }

        bool _UAFieldResultDictionary.ContainsValue(object value)
        {
            return ContainsValue((ValueResult) value);
        }
        #endregion

        #region _Object members

        Type _UAFieldResultDictionary.GetType()
        {
            return GetType();
        }
        #endregion

        #endregion
    }
    #endregion
}
