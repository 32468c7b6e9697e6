using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml.Extensions;
using BriviNex.EasyOpc.UA.InformationModel;
using BriviNex.EasyOpc.UA.OperationModel.ComTypes;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace BriviNex.EasyOpc.UA.OperationModel
{
    /// <summary>
    /// Holds all arguments needed to specify a node together with its attribute in an OPC-UA server.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [CLSCompliant(true)]
    [ComDefaultInterface(typeof(_UAAttributeArguments))]
    [ComVisible(true)]
    [Description("Holds all arguments needed to specify a node together with its attribute in an OPC-UA server.")]
    [Designable]
    [DisplayName("OPC-UA Attribute Arguments")]
    [Guid("819A2FC9-7C79-4E24-983B-0542595C0E63")]
    [BriviNex.BaseLib.Testing.Instances("BriviNex.EasyOpcFactory.UA.OperationModel.UAAttributeArgumentsInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class UAAttributeArguments : UANodeArguments, BriviNex.EasyOpc.UA.OperationModel.ComTypes._UAAttributeArguments
    {
        /// <summary>
        /// Default value of the UAAttributeArguments.AttributeId property.
        /// </summary>
        public const UAAttributeId DefaultAttributeId = UAAttributeId.Value;

        /// <summary>
        /// This field holds the attribute; its default is Value.
        /// </summary>
        private UAAttributeId _attributeId;

        /// <summary>
        /// This field holds the list of index ranges and is never null once construction finishes.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ItemNotNull]
        private UAIndexRangeList _indexRangeList;

        /// <summary>
        /// Empty value to be used when getting or setting UAAttributeArguments.IndexRangeList property.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull, ItemNotNull]
        public static UAIndexRangeList DefaultIndexRangeList
        {
            // This always returns the shared Empty instance, so checks against the default can
            // compare by reference.
            [ThrowsNothing]
            get { return UAIndexRangeList.Empty; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [ThrowsNothing]
        public UAAttributeArguments()
        {
            // The parameterless constructor is what designers and XML deserialization rely on, and
            // it leaves the object in its default state.
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        [Throws(typeof(ArgumentNullException))]
        public UAAttributeArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            : this(Always.PassThroughNonNull(endpointDescriptor, "endpointDescriptor"), Always.PassThroughNonNull(nodeDescriptor, "nodeDescriptor"),
                UAAttributeId.Value)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="attributeId">Value of the property <see cref="AttributeId"/>; defaults to
        /// <see cref="UAAttributeId.Value"/>.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UAAttributeArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId)
            : this(Always.PassThroughNonNull(endpointDescriptor, "endpointDescriptor"), Always.PassThroughNonNull(nodeDescriptor, "nodeDescriptor"), attributeId,
                UAIndexRangeList.Empty)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="attributeId">Value of the property <see cref="AttributeId"/>; defaults to
        /// <see cref="UAAttributeId.Value"/>.</param>
        /// <param name="indexRangeList">List of index ranges for individual array dimensions.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UAAttributeArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull] [ItemNotNull] UAIndexRangeList indexRangeList)
            : base(Always.PassThroughNonNull(endpointDescriptor, "endpointDescriptor"), Always.PassThroughNonNull(nodeDescriptor, "nodeDescriptor"))
        {
            // Both the list itself and every item in it must be non-null, so a list that holds a
            // null element throws ArgumentNullException.
            Always.RequiresAllNotNull(indexRangeList, "indexRangeList");

            // Assigning through the property sends the value through the setter.
            AttributeId = attributeId;
            // The caller's list is stored by reference, not copied, so it is the same instance the
            // caller passed in.
            _indexRangeList = indexRangeList;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="indexRangeList">List of index ranges for individual array dimensions.
        /// </param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="indexRangeList"/> contains
        /// a null value.</exception>
        [Throws(typeof(ArgumentNullException))]
        public UAAttributeArguments([NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] [ItemNotNull] UAIndexRangeList indexRangeList)
            : base(Always.PassThroughNonNull(endpointDescriptor, "endpointDescriptor"), Always.PassThroughNonNull(nodeDescriptor, "nodeDescriptor"))
        {
            Always.RequiresAllNotNull(indexRangeList, "indexRangeList");

            // Without an attribute argument the default Value attribute is used, the same as the
            // parameterless constructor.
            AttributeId = UAAttributeId.Value;
            // The caller's list instance is stored as passed in.
            _indexRangeList = indexRangeList;
        }

        /// <summary>
        /// Constructor; has an extra innocent parameter, thus avoiding conflicts with other constructors
        /// in derived types.
        /// </summary>
        /// <param name="state">Client-specific state information.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="endpointDescriptor"/>
        /// is <see langword="null"/> or parameter <paramref name="nodeDescriptor"/> is <see langword="null"/>.
        /// </exception>
        /// <remarks>
        /// <para>The <b>state</b> parameter allows the user to keep the state information stored in the
        /// arguments object. It is not serialized and not considered in ToString(), Equals() and other
        /// methods. For example, it can be used to store a particular variable between an asynchronous operation
        /// is started and when it ends. (It can be used instead of a "closure", which in C# is not always
        /// so elegant and  simple (e.g. when value types are used).</para>
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public UAAttributeArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor)
            : this(state, Always.PassThroughNonNull(endpointDescriptor, "endpointDescriptor"), Always.PassThroughNonNull(nodeDescriptor, "nodeDescriptor"),
                UAAttributeId.Value)
        {
        }

        /// <summary>
        /// Constructor; has an extra innocent parameter, thus avoiding conflicts with other constructors
        /// in derived types.
        /// </summary>
        /// <param name="state">Client-specific state information.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="attributeId">Value of the property <see cref="AttributeId"/>; defaults to
        /// <see cref="UAAttributeId.Value"/>.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="endpointDescriptor"/>
        /// is <see langword="null"/> or parameter <paramref name="nodeDescriptor"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="InvalidEnumArgumentException">The parameter is invalid.</exception>
        /// <remarks>
        /// <para>The <b>state</b> parameter allows the user to keep the state information stored in the
        /// arguments object. It is not serialized and not considered in ToString(), Equals() and other
        /// methods. For example, it can be used to store a particular variable between an asynchronous operation
        /// is started and when it ends. (It can be used instead of a "closure", which in C# is not always
        /// so elegant and  simple (e.g. when value types are used).</para>
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UAAttributeArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId)
            : base(state, Always.PassThroughNonNull(endpointDescriptor, "endpointDescriptor"), Always.PassThroughNonNull(nodeDescriptor, "nodeDescriptor"))
        {
            // The attribute comes from the caller, while the index range list starts out empty.
            AttributeId = attributeId;
            // Empty is the same object that DefaultIndexRangeList returns, so
            // ShouldSerializeIndexRangeList reports false for it.
            _indexRangeList = UAIndexRangeList.Empty;
        }

        /// <summary>
        /// Constructor; has an extra innocent parameter, thus avoiding conflicts with other constructors
        /// in derived types.
        /// </summary>
        /// <param name="state">Client-specific state information.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="attributeId">Value of the property <see cref="AttributeId"/>; defaults to
        /// <see cref="UAAttributeId.Value"/>.</param>
        /// <param name="indexRangeList">List of index ranges for individual array dimensions.
        /// </param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="endpointDescriptor"/>
        /// is <see langword="null"/> or parameter <paramref name="nodeDescriptor"/> is <see langword="null"/>.
        /// </exception>
        /// <exception cref="InvalidEnumArgumentException">The parameter is invalid.</exception>
        /// <remarks>
        /// <para>The <b>state</b> parameter allows the user to keep the state information stored in the
        /// arguments object. It is not serialized and not considered in ToString(), Equals() and other
        /// methods. For example, it can be used to store a particular variable between an asynchronous operation
        /// is started and when it ends. (It can be used instead of a "closure", which in C# is not always
        /// so elegant and  simple (e.g. when value types are used).</para>
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UAAttributeArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, UAAttributeId attributeId, [NotNull] [ItemNotNull] UAIndexRangeList indexRangeList)
            : base(state, Always.PassThroughNonNull(endpointDescriptor, "endpointDescriptor"), Always.PassThroughNonNull(nodeDescriptor, "nodeDescriptor"))
        {
            // Non-null items are enforced here as in the stateless overloads, because the state
            // parameter does not change validation.
            Always.RequiresAllNotNull(indexRangeList, "indexRangeList");

            AttributeId = attributeId;
            // The caller's list is stored as passed in.
            _indexRangeList = indexRangeList;
        }

        /// <summary>
        /// Constructor; has an extra innocent parameter, thus avoiding conflicts with other constructors
        /// in derived types.
        /// </summary>
        /// <param name="state">Client-specific state information.</param>
        /// <param name="endpointDescriptor">Endpoint descriptor.</param>
        /// <param name="nodeDescriptor">Node descriptor.</param>
        /// <param name="indexRangeList">List of index ranges for individual array dimensions.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Parameter <paramref name="endpointDescriptor"/> is <see langword="null"/> or
        /// parameter <paramref name="nodeDescriptor"/> is <see langword="null"/> or
        /// parameter <paramref name="indexRangeList"/> contains a null value.
        /// </exception>
        /// <remarks>
        /// <para>The <b>state</b> parameter allows the user to keep the state information stored in the
        /// arguments object. It is not serialized and not considered in ToString(), Equals() and other
        /// methods. For example, it can be used to store a particular variable between an asynchronous operation
        /// is started and when it ends. (It can be used instead of a "closure", which in C# is not always
        /// so elegant and  simple (e.g. when value types are used).</para>
        /// </remarks>
        [Throws(typeof(ArgumentNullException))]
        public UAAttributeArguments([CanBeNull] object state, [NotNull] UAEndpointDescriptor endpointDescriptor, [NotNull] UANodeDescriptor nodeDescriptor, [NotNull] [ItemNotNull] UAIndexRangeList indexRangeList)
            : base(state, Always.PassThroughNonNull(endpointDescriptor, "endpointDescriptor"), Always.PassThroughNonNull(nodeDescriptor, "nodeDescriptor"))
        {
            // The list and each of its items must be non-null before the list is stored.
            Always.RequiresAllNotNull(indexRangeList, "indexRangeList");

            AttributeId = UAAttributeId.Value;
            // The caller's list is stored as passed in; the attribute defaults to Value.
            _indexRangeList = indexRangeList;
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="attributeArguments">Source object; must not be null.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="attributeArguments"/>
        /// is <see langword="null"/>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public UAAttributeArguments([NotNull] UAAttributeArguments attributeArguments)
            : base((UANodeArguments)Always.PassThroughNonNull(attributeArguments, "attributeArguments"))
        {
            // The attribute is an enum value, so plain assignment is enough to copy it.
            AttributeId = attributeArguments.AttributeId;
            // The clone gets a new list instance built from the source's list instead of sharing
            // the same reference, which supports the deep-clone promise of Clone.
            _indexRangeList = new UAIndexRangeList(attributeArguments.IndexRangeList);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeArguments">Node arguments.</param>
        [Throws(typeof(ArgumentNullException))]
        public UAAttributeArguments([NotNull] UANodeArguments nodeArguments)
            : base(Always.PassThroughNonNull(nodeArguments, "nodeArguments"))
        {
            // Only the node part is taken from nodeArguments; the attribute and index ranges start
            // from their defaults.
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeArguments">Node arguments.</param>
        /// <param name="attributeId">Value of the property <see cref="AttributeId"/>; defaults to
        /// <see cref="UAAttributeId.Value"/>.</param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UAAttributeArguments([NotNull] UANodeArguments nodeArguments, UAAttributeId attributeId)
            : base(Always.PassThroughNonNull(nodeArguments, "nodeArguments"))
        {
            // The attribute is taken from the caller; everything else except the index range list
            // comes from nodeArguments.
            AttributeId = attributeId;
            // The list starts empty, the same default value that Construct gives.
            _indexRangeList = UAIndexRangeList.Empty;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeArguments">Node arguments.</param>
        /// <param name="attributeId">Value of the property <see cref="AttributeId"/>; defaults to
        /// <see cref="UAAttributeId.Value"/>.</param>
        /// <param name="indexRangeList">List of index ranges for individual array dimensions.
        /// </param>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidEnumArgumentException))]
        public UAAttributeArguments([NotNull] UANodeArguments nodeArguments, UAAttributeId attributeId, [NotNull] [ItemNotNull] UAIndexRangeList indexRangeList)
            : base(Always.PassThroughNonNull(nodeArguments, "nodeArguments"))
        {
            // The list and every one of its items must be non-null.
            Always.RequiresAllNotNull(indexRangeList, "indexRangeList");

            AttributeId = attributeId;
            // The caller's list is stored as passed in.
            _indexRangeList = indexRangeList;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nodeArguments">Node arguments.</param>
        /// <param name="indexRangeList">List of index ranges for individual array dimensions.
        /// </param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="indexRangeList"/> contains
        /// a null value.</exception>
        [Throws(typeof(ArgumentNullException))]
        public UAAttributeArguments([NotNull] UANodeArguments nodeArguments, [NotNull] [ItemNotNull] UAIndexRangeList indexRangeList)
            : base(
                Always.PassThroughNonNull(nodeArguments, "nodeArguments"))
        {
            // The list and every one of its items must be non-null.
            Always.RequiresAllNotNull(indexRangeList, "indexRangeList");

            AttributeId = UAAttributeId.Value;
            // The caller's list is stored as passed in; the attribute defaults to Value.
            _indexRangeList = indexRangeList;
        }

        /// <summary>
        /// Constructor; has an innocent parameter thus avoiding ambiguity with base class copy constructor.
        /// </summary>
        /// <param name="operationArguments">Arguments of another operation model call.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="operationArguments"/>
        /// is <see langword="null"/>.</exception>
        [Throws(typeof(ArgumentNullException))]
        public UAAttributeArguments([NotNull] BriviNex.BaseLib.OperationModel.OperationArguments operationArguments)
            : base(Always.PassThroughNonNull(operationArguments, "operationArguments"))
        {
            // Only the common operation data is taken over from the other operation's arguments;
            // the attribute fields start from their defaults.
            Construct();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="modelNodeDescriptor">Model node descriptor.</param>
        [ThrowsNothing]
        internal UAAttributeArguments([NotNull] UAModelNodeDescriptor modelNodeDescriptor)
            : this(Check.PassThroughNonNull(modelNodeDescriptor, "modelNodeDescriptor"), UAAttributeId.Value)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="modelNodeDescriptor">Model node descriptor.</param>
        /// <param name="attributeId">Value of the property <see cref="AttributeId"/>; defaults to
        /// <see cref="UAAttributeId.Value"/>.</param>
        [ThrowsNothing]
        internal UAAttributeArguments([NotNull] UAModelNodeDescriptor modelNodeDescriptor, UAAttributeId attributeId)
            : this(Check.PassThroughNonNull(modelNodeDescriptor, "modelNodeDescriptor").EndpointDescriptor, Check.PassThroughNonNull(modelNodeDescriptor, "modelNodeDescriptor").NodeDescriptor,
                attributeId)
        {
        }

        #region Value Equality

        /// <summary>
        /// Determines whether two instances are equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns><see langword="true"/> if the instances are equal, <see langword="false"/> otherwise.</returns>
        [ThrowsNothing]
        public static bool operator ==([CanBeNull] UAAttributeArguments left, [CanBeNull] UAAttributeArguments right)
        {
            // The static object.Equals call handles either side being null and then calls the
            // Equals override, so the operator never throws.
            return Equals(left, right);
        }

        /// <summary>
        /// Determines whether two instances are not equal.
        /// </summary>
        /// <param name="left">The first instance to compare.</param>
        /// <param name="right">The second instance to compare.</param>
        /// <returns><see langword="true"/> if the instances are not equal, <see langword="false"/> otherwise.</returns>
        [ThrowsNothing]
        public static bool operator !=([CanBeNull] UAAttributeArguments left, [CanBeNull] UAAttributeArguments right)
        {
            // This is always the exact negation of the == operator, so the two can never disagree.
            return !Equals(left, right);
        }

        /// <summary>
        /// Indicates whether all corresponding properties' values are equal.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <see langword="true"/> if all corresponding properties' values are equal, <see langword="false"/> otherwise.
        /// </returns>
        [ThrowsNothing]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "ReSharper doesn't evaluate the declarative assertion")]
        public override bool Equals(object obj)
        {
            // A null argument is unequal by definition. Returning here also keeps null away from
            // the typed overload, which would throw ArgumentNullException on it.
            if (obj == null)
            {
                return false;
            }

            // Comparing an object with itself returns true at once, without checking each field.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requiring the exact same runtime type means a derived arguments object never equals
            // a plain UAAttributeArguments, even when every shared field matches. This keeps
            // equality symmetric whichever side does the comparing.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // The cast cannot fail here, because the type check above has already proved that obj
            // is exactly this object's type.
            return Equals((UAAttributeArguments) obj);
        }

        /// <summary>
        /// Returns the hash code for this object.
        /// </summary>
        /// <returns>Hash code of this object.</returns>
        [ThrowsNothing]
        public override int GetHashCode()
        {
            // Multiplying by 397 soon exceeds the int range. The unchecked block lets the value
            // wrap around instead of throwing OverflowException when the project is built with
            // overflow checking.
            unchecked
            {
                // Starting from the base hash keeps the hash consistent with Equals, which also
                // compares the base class fields first.
                int result = base.GetHashCode();
                // Each step multiplies the running hash by 397 and XORs in the next field, so the
                // field order affects the result. For example, a base hash of 1 and an attribute
                // hash of 13 give (1 * 397) ^ 13 = 384.
                result = (result * 397) ^ AttributeId.GetHashCode();
                // The index range list joins the hash through its own GetHashCode, so two lists
                // that compare equal in Equals must also hash alike, or equal arguments objects
                // would land in different buckets of a dictionary.
                result = (result * 397) ^ IndexRangeList.GetHashCode();
                return result;
            }
        }

        #endregion


        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns>A string representation of this object.</returns>
        [NotNull]
        [ThrowsNothing]
        public override string ToString()
        {
            // The index range list is not part of this text, so two objects can have the same
            // string form and still be unequal.
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", base.ToString(), AttributeId);
        }


        /// <summary>
        /// Returns a copy of the object.
        /// </summary>
        /// <returns>
        /// Copy of the current object (deep clone).
        /// </returns>
        [ThrowsNothing]
        public override object Clone()
        {
            // Clone returns a new instance whose fields match this one, and it compares equal to
            // this object under Equals.
            return DeepClone();
        }

        #region ISerializable Members

        /// <summary>
        /// Constructor supporting deserialization of the object.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="info"/> is
        /// <see langword="null"/>.</exception>
        /// <exception cref="SerializationException">There was a serialization (deserialization) error.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        protected UAAttributeArguments([NotNull] SerializationInfo info, StreamingContext context)
            : base(Always.PassThroughNonNull(info, "info"), context)
        {
            // The key names read here must match the ones written in GetObjectData exactly, or
            // deserialization of earlier streams fails.
            AttributeId = info.GetObject<UAAttributeId>("AttributeId");
            // The stored list must be present and non-null; the NotNull variant keeps the field's
            // non-null rule even for data read from a stream.
            _indexRangeList = info.GetObjectNotNull<UAIndexRangeList>("IndexRangeList");
        }

        /// <summary>
        /// Gets serialization information for this object.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="info"/> is
        /// <see langword="null"/>.</exception>
        /// <exception cref="SerializationException">There was a serialization (deserialization) error.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(SerializationException))]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "Always.RequiresValidArguments() would throw ArgumentNullException anyway.")]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // This check throws ArgumentNullException before the base class or AddValue touch
            // info.
            Always.RequiresNotNull(info, "info");

            // Base data is written first, to match the base constructor that reads it back before
            // the fields below are read.
            base.GetObjectData(info, context);
            info.AddValue("AttributeId", AttributeId);
            // The list goes into the stream as an object under the same key the deserialization
            // constructor reads.
            info.AddValue("IndexRangeList", IndexRangeList);
        }

        #endregion // ISerializable Members


        #region ComTypes._UAAttributeArguments Members

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns>A string representation of this object.</returns>
        /// <remarks>
        /// This method is used by the COM clients, which are not able to call ToString() directly.
        /// </remarks>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [ThrowsNothing]
        [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
        string _UAAttributeArguments.DisplayString
        {
            // COM clients read the string form through this property, so it always matches
            // ToString.
            get { return ToString(); }
        }


        /// <summary>
        /// Returns the type object of the current instance.
        /// </summary>
        /// <returns>The exact runtime type of the current instance.</returns>
        /// <remarks>
        /// .NET Framework only exposes <see cref="object.GetType"/> to COM clients as <c>get_GetType</c>.
        /// </remarks>
        [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
        Type _UAAttributeArguments.GetType()
        {
            // COM clients cannot call the inherited GetType, so this forwards to it and returns
            // the exact runtime type.
            return base.GetType();
        }


        /// <summary>
        /// Sets an object that contains client-specific state information.
        /// </summary>
        /// <param name="state">Object that specifies client-specific state information.</param>
        [ThrowsNothing]
        [SuppressMessage("Microsoft.Interoperability", "CA1405:ComVisibleTypeBaseTypesShouldBeComVisible")]
        void _UAAttributeArguments.SetState(object state)
        {
            // State set from COM goes to the same base storage as the state constructor argument,
            // and it is left out of equality and serialization.
            base.SetState(state);
        }

        #endregion // _UAAttributeArguments Members


        #region Equatable Members

        /// <summary>
        /// Determines whether the specified <see cref="UAAttributeArguments"/> instance is
        /// equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="UAAttributeArguments"/> instance to compare
        /// with this instance.</param>
        /// <returns>
        /// <see langword="true"/> if the specified <see cref="UAAttributeArguments"/> instance
        /// is equal to this instance; otherwise, <see langword="false"/>.
        /// </returns>
        [Throws(typeof(ArgumentNullException))]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "ReSharper doesn't evaluate the declarative assertion")]
        protected bool Equals([NotNull] UAAttributeArguments other)
        {
            // Callers must pass a non-null instance; the object overload above filters out null
            // before it gets here.
            Always.RequiresNotNull(other, "other");

            // Base fields are compared first, then the attribute, then the index range list by
            // value. The client state held by the base class is left out of this comparison, as
            // the constructor remarks say.
            return (base.Equals(other)) &&
                   (AttributeId == other.AttributeId) &&
                   (IndexRangeList.Equals(other.IndexRangeList));
        }

        #endregion


        #region XML Serializable Members

        /// <summary>
        /// Reads the current element of the <see cref="XmlReader"/> .
        /// </summary>
        /// <param name="reader">XML reader to read the element from.</param>
        /// <exception cref="ArgumentException">The method was unable to create an instance of an object,
        /// because it was not possible to get the correct type. In such case, make sure to specify
        /// the correct reader type.</exception>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="reader"/>
        /// is <see langword="null"/>.</exception>
        /// <exception cref="XmlException">The value of an XML attribute or element ("attributeValue") is
        /// invalid for the corresponding .NET property ("memberName" in "typeName").</exception>
        /// <exception cref="InvalidOperationException">An error occurred during serialization and
        /// exception handling is set to <see cref="XmlExceptionHandling.Rethrow"/>.
        /// See the <see cref="InnerException"/> property for details.</exception>
        [Throws(typeof(ArgumentException))]
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [Throws(typeof(XmlException))]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "Always.RequiresValidArguments() would throw ArgumentNullException anyway.")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            Always.RequiresNotNull(reader, "reader");

            // The base class elements come first in the XML, so the base read must run before this
            // type's elements. The read order must follow the write order in WriteXmlElement.
            base.ReadXmlElement(reader);
            // A missing AttributeId element means Value. This matches the writer, which leaves the
            // element out when the value equals Value.
            AttributeId = reader.ReadElementContentAsEnumWithDefault<UAAttributeId>("AttributeId", XmlNs, UAAttributeId.Value);
            // A missing IndexRangeList element gives the empty default list. Setting the list
            // through the property applies its null checks.
            IndexRangeList = reader.DeserializeWithDefault<UAIndexRangeList>("IndexRangeList", XmlNs, DefaultIndexRangeList);
        }

        /// <summary>
        /// Writes this object to the <see cref="XmlWriter" /> , enclosed in an element.
        /// </summary>
        /// <param name="writer">XML writer to write the element to.</param>
        /// <exception cref="ArgumentNullException">Parameter <paramref name="writer"/>
        /// is <see langword="null"/>.</exception>
        /// <exception cref="InvalidOperationException">An error occurred during serialization and
        /// exception handling is set to <c>XmlExceptionHandling.Rethrow</c>. See the
        /// <see cref="Exception.InnerException"/> property for details.</exception>
        [Throws(typeof(ArgumentNullException))]
        [Throws(typeof(InvalidOperationException))]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods",
            Justification = "Always.RequiresValidArguments() would throw ArgumentNullException anyway.")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            Always.RequiresNotNull(writer, "writer");

            // The writer writes base elements before this type's own, in the order ReadXmlElement
            // expects them.
            base.WriteXmlElement(writer);
            // The element is written only when the attribute differs from Value; the reader
            // restores Value when the element is absent.
            writer.WriteElementStringAsEnumWithDefault("AttributeId", XmlNs, AttributeId, UAAttributeId.Value);
            // The list is left out when it equals the default empty list, and the reader supplies
            // that default back.
            writer.SerializeWithDefault("IndexRangeList", XmlNs, IndexRangeList, DefaultIndexRangeList);
        }

        /// <summary>
        /// The namespace comes from this object's data contract, so reads and writes of this type's
        /// elements share one namespace.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        private string XmlNs
        {
            [ThrowsNothing]
            get { return ObjectUtilities.DataContractStaticNamespace(this); }
        }

        #endregion // IXmlSerializable Members


        /// <summary>
        /// Returns a deep clone of the object.
        /// </summary>
        /// <returns>
        /// Deep clone of the current object.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        private UAAttributeArguments DeepClone()
        {
            // Cloning goes through the copy constructor, so any field added later must also be
            // copied there, or clones will silently lose it.
            return new UAAttributeArguments(this);
        }

        /// <summary>
        /// Constructs the object by initializing the properties to their default values/
        /// </summary>
        [ThrowsNothing]
        private void Construct()
        {
            // These are the same defaults that the DefaultValue attribute and the XML defaults
            // use, so a freshly built object writes no elements of its own.
            AttributeId = UAAttributeId.Value;
            // After Construct runs, the list is never null, which keeps the NotNull rule on the
            // backing field.
            ResetIndexRangeList();
        }

        /// <summary>
        /// Holds for the object invariant.
        /// </summary>
        [ThrowsNothing]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }


        /// <summary>
        /// Resets the property <see cref="IndexRangeList"/> to its default value.
        /// </summary>
        [ThrowsNothing]
        private void ResetIndexRangeList()
        {
            // Resetting goes through the property setter, so the setter's null checks apply here
            // too.
            IndexRangeList = DefaultIndexRangeList;
        }

        /// <summary>
        /// Determines if the property value should be serialized.
        /// </summary>
        /// <returns><see langword="true" /> if the property value should be serialized; <see langword="false" /> otherwise.</returns>
        [ThrowsNothing]
        private bool ShouldSerializeIndexRangeList()
        {
            // Returns false for the default empty list, so designers and serializers that honor
            // the ShouldSerialize pattern skip the property in that case.
            return IndexRangeList != DefaultIndexRangeList;
        }


        /// <summary>
        /// OPC-UA attribute.
        /// </summary>
        [Category("Object")]
        [DefaultValue(UAAttributeId.Value)]
        [Description("Attribute Id. Identifies an attribute of a node.")]
        [DisplayName("Attribute ID")]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues(typeof(UAAttributeId))]
        public UAAttributeId AttributeId
        {
            // A pure getter with no side effects, so designers and debuggers may call it freely.
            [Pure]
            [ThrowsNothing]
            get { return _attributeId; }

            // The setter stores the value as it is given.
            [Throws(typeof(InvalidEnumArgumentException))]
            set { _attributeId = value; }
        }

        /// <summary>
        /// List of index ranges for individual array dimensions.
        /// </summary>
        [Category("Object")]
        [Description("List of index ranges for individual array dimensions.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [DisplayName("Index Range List")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        [RefreshProperties(RefreshProperties.All)]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAIndexRangeListInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [ValidValues(typeof(UAIndexRangeList))]
        public UAIndexRangeList IndexRangeList
        {
            // A pure getter that returns the stored list instance itself.
            [Pure]
            [ThrowsNothing]
            get { return _indexRangeList; }

            // Null, or a list holding a null item, throws ArgumentNullException and leaves the
            // current list in place.
            [Throws(typeof(ArgumentNullException))]
            set
            {
                // The check runs before the assignment, so a failed set never changes the field.
                Always.RequiresAllNotNull(value, "value");
                _indexRangeList = value;
            }
        }
    }
}
