using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes;
using BriviNex.EasyOpc.UA.DataTypeSchema.Extensions;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeSchema
{
    /******************************/
    /*** Class - COM visibility ***/
    /******************************/

    /// <summary>
    /// Provides metadata for an OPC UA data type derived from built-in data type.
    /// </summary>
    /// <uaoutline><item>DataTypeSchema Namespace</item><item>UASimpleTypeInfo Class</item></uaoutline>
    [Serializable]
    [Description("Provides metadata for an OPC UA data type derived from built-in data type.")]
    [DisplayName("OPC UA Simple Type Info")]
    // ReSharper disable once InconsistentNaming
    [ComVisible(true), ComDefaultInterface(typeof(_UASimpleTypeInfo))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E0E0B6DE-D771-447F-820E-2D4F0B2CBE30")]
    public sealed class UASimpleTypeInfo : UADataTypeInfo, _UASimpleTypeInfo
    {
        ////////////////////////////
        /*** Instance constructors ***/
        ////////////////////////////

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UASimpleTypeInfo()
        {
            // The parameterless constructor starts from the null descriptor rather than a null
            // reference, so the non-null rule on the field holds for designer-created and
            // COM-created instances too.
            _baseDataTypeId = UAModelNodeDescriptor.Null;
        }

        /// <summary>
        /// Constructor that initializes the instance.
        /// </summary>
        /// <param name="dataTypeId">The data type ID i.e. the expanded node ID of the structure type.</param>
        /// <param name="name">The qualified data type name.</param>
        /// <param name="baseDataTypeId">The descriptor of the base data type of this simple type.</param>
        /// <param name="baseDataTypeInfo">The data type info for the base data type of this simple type.</param>
        /// <param name="builtInType">The built-in type used for the encoding of the simple data type.</param>
        public UASimpleTypeInfo(
            [NotNull] UAModelNodeDescriptor dataTypeId,
            [NotNull] UAQualifiedName name,
            [NotNull] UAModelNodeDescriptor baseDataTypeId,
            [CanBeNull] UADataTypeInfo baseDataTypeInfo,
            UABuiltInType builtInType
            ) : base(Always.PassThroughNonNull(dataTypeId), Always.PassThroughNonNull(name))
        {
            // The base data type info may be null, but the descriptor may not; equality and
            // hashing dereference the descriptor without a null check.
            Always.RequiresNotNull(baseDataTypeId, nameof(baseDataTypeId));

            _baseDataTypeId = baseDataTypeId;
            BaseDataTypeInfo = baseDataTypeInfo;
            BuiltInType = builtInType;
        }

        /// <summary>
        /// Serialization constructor.
        /// </summary>
        /// <param name="info">Serialization info.</param>
        /// <param name="context">Streaming context.</param>
        private UASimpleTypeInfo([NotNull] SerializationInfo info, StreamingContext context) :
            base(Check.PassThroughNonNull(info), context)
        {
            // Keys read here must match the names written in GetObjectData; renaming one side
            // breaks round-tripping of stored data.
            _baseDataTypeId = info.GetObjectNotNull<UAModelNodeDescriptor>("BaseDataTypeId");
            // The base info is read with the nullable getter because it is optional and may have
            // been written as null.
            BaseDataTypeInfo = info.GetObject<UADataTypeInfo>("BaseDataTypeInfo");
            BuiltInType = info.GetObject<UABuiltInType>("BuiltInType");
        }

        /////////////////////////
        /*** Class operators ***/
        /////////////////////////

        /// <summary>
        /// Equality operator.
        /// </summary>
        public static bool operator ==([CanBeNull] UASimpleTypeInfo left, [CanBeNull] UASimpleTypeInfo right)
        {
            return Equals(left, right);
        }

        /// <summary>
        /// Inequality operator.
        /// </summary>
        public static bool operator !=([CanBeNull] UASimpleTypeInfo left, [CanBeNull] UASimpleTypeInfo right)
        {
            return !Equals(left, right);
        }

        ///////////////////////////////////////////////////////////////////
        /*** Instance properties - BriviNex.EasyOpcForUA-specific Object ***/
        ///////////////////////////////////////////////////////////////////

        /// <summary>
        /// The model node descriptor of the base data type of this simple type.
        /// </summary>
        /// <uaoutline><item>DataTypeSchema Namespace</item><item>UASimpleTypeInfo Class</item><item>BaseDataTypeId Property</item></uaoutline>
        [Description("The model node descriptor of the base data type of this simple type.")]
        [DisplayName("Base Data Type ID")]
        [PropertyBehavior(true), InvalidValue(null, typeof(ArgumentNullException))]
        public UAModelNodeDescriptor BaseDataTypeId
        {
            get => _baseDataTypeId;
            set => _baseDataTypeId = Always.PassThroughNonNull(value);
        }

        /// <summary>
        /// The data type info of the base data type of this simple type.
        /// </summary>
        /// <uaoutline><item>DataTypeSchema Namespace</item><item>UASimpleTypeInfo Class</item><item>BaseDataTypeInfo Property</item></uaoutline>
        [Description("The data type info of the base data type of this simple type.")]
        [DefaultValue(null)]
        [DisplayName("Base Data Type Info")]
        [PropertyBehavior(true)]
        public UADataTypeInfo BaseDataTypeInfo { get; set; }

        /// <summary>
        /// The built-in type used for the encoding of the simple data type.
        /// </summary>
        /// <uaoutline><item>DataTypeSchema Namespace</item><item>UASimpleTypeInfo Class</item><item>BuiltInType Property</item></uaoutline>
        [Description("The built-in type used for the encoding of the simple data type.")]
        [DefaultValue(UABuiltInType.Null)]
        [DisplayName("Built-In Type")]
        [PropertyBehavior(true)]
        public UABuiltInType BuiltInType { get; set; }

        /////////////////////////////////////////////////////////////////////////
        /*** Instance methods - overriden from System.Object or its clients  ***/
        /////////////////////////////////////////////////////////////////////////

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current
        /// <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current
        /// <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current
        /// <see cref="T:System.Object"/>.</param>
        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj)) return true;

            if (!(obj is UASimpleTypeInfo other)) return false;

            return Equals(other);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        public override int GetHashCode()
        {
            // Multiply-and-xor hashing relies on wrap-around, so overflow must stay unchecked.
            // Only the descriptor and built-in type are mixed in, not the base info; objects that
            // are equal always agree on these, so the hash stays consistent with Equals.
            unchecked
            {
                var hashCode = base.GetHashCode();
                hashCode = (hashCode * 397) ^ _baseDataTypeId.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)BuiltInType;
                return hashCode;
            }
        }

        /// <summary>
        /// Returns a string that represents the current object. Not all objects support this method.
        /// When not supported, an empty string is returned.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // The suffix distinguishes simple types from other data type infos that share the base
            // text, e.g. "Name (Simple)".
            return base.ToString() + " (Simple)";
        }

        ///////////////////////////////////////////////////
        /*** Instance methods - ISerializable interface **/
        ///////////////////////////////////////////////////

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            Always.RequiresNotNull(info, nameof(info));

            // call base GetObjectData
            base.GetObjectData(info, context);

            // add our properties
            info.AddValue("BaseDataTypeId", BaseDataTypeId);
            // A null base info is written as null, matching the nullable read in the serialization
            // constructor.
            info.AddValue("BaseDataTypeInfo", BaseDataTypeInfo);
            info.AddValue("BuiltInType", BuiltInType);
        }

        //////////////////////////////////////////////////////////////////////////
        /*** Instance methods - nonpublic and explicitly implemented interface ***/
        //////////////////////////////////////////////////////////////////////////

        #region _UASimpleTypeInfo Members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string _UASimpleTypeInfo.DisplayString => ToString();

        /// <summary>
        /// COM clients cannot cast, so these explicit members expose the conversions to the
        /// concrete info kinds through the interface.
        /// </summary>
        UAEnumTypeInfo _UASimpleTypeInfo.AsEnumTypeInfo()
        {
            return this.AsEnumTypeInfo();
        }

        UASimpleTypeInfo _UASimpleTypeInfo.AsSimpleTypeInfo()
        {
            return this.AsSimpleTypeInfo();
        }

        UAStructureTypeInfo _UASimpleTypeInfo.AsStructureTypeInfo()
        {
            return this.AsStructureTypeInfo();
        }

        /// <summary>
        /// Hiding GetType behind the COM interface lets COM clients obtain the runtime type, which
        /// they otherwise cannot reach.
        /// </summary>
        Type _UASimpleTypeInfo.GetType()
        {
            return base.GetType();
        }

        #endregion

        /// <summary>
        /// Base data type info is compared with the static Equals, so two null infos are equal and
        /// a null against a non-null is not.
        /// </summary>
        private bool Equals([NotNull] UASimpleTypeInfo other)
        {
            return base.Equals(other) &&
                _baseDataTypeId.Equals(other._baseDataTypeId) &&
                Equals(BaseDataTypeInfo, other.BaseDataTypeInfo) &&
                BuiltInType == other.BuiltInType;
        }

        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        /////////////////////////
        /*** Instance fields ***/
        /////////////////////////

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UAModelNodeDescriptor _baseDataTypeId;

        ////////////////////////
        /*** Design support ***/
        ////////////////////////

        private void ResetBaseDataTypeId()
        {
            BaseDataTypeId = UAModelNodeDescriptor.Null;
        }

        /// <summary>
        /// The designer persists the descriptor only when it differs from the null descriptor that
        /// Reset restores.
        /// </summary>
        private bool ShouldSerializeBaseDataTypeId()
        {
            return !BaseDataTypeId.IsNull;
        }
    }
}
