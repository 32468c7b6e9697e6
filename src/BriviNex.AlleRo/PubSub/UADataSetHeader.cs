#pragma warning disable CS1584, CS1573, CS1580, CS1581, CS1574

using System;
using JetBrains.Annotations;
using BriviNex.EasyOpc.UA;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using _System = System;  // A workaround for a bug in IntelliSense in Visual Studio < 2019. It is not an optical masterpiece, but it allows the code to compile also in VS2017.

using System.Diagnostics;
using ScalarType = System.Object;
using Primitive = System.Object;
using Category = System.ComponentModel.CategoryAttribute;
using Description = System.ComponentModel.DescriptionAttribute;
using DisplayName = System.ComponentModel.DisplayNameAttribute;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.PubSub
{

    
    /// <summary>
    /// 
    /// </summary>

    [_System.CLSCompliant(true)]
    [Description("Contains header information of the received dataset message.")]
    [Designable]
    [DisplayName("OPC UA DataSet Header")]
    [_System.Runtime.InteropServices.GuidAttribute("39CBB05F-52B1-4130-8EE6-08CF3C3370BE")]
    [_System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [_System.Runtime.InteropServices.ClassInterfaceAttribute(_System.Runtime.InteropServices.ClassInterfaceType.None)]
    [_System.Runtime.InteropServices.ComDefaultInterfaceAttribute(typeof(ComTypes._UADataSetHeader))]
    [_System.SerializableAttribute]
    [ValueControl("BriviNex.EasyOpc.UA.Forms.PubSub.UADataSetHeaderControl, BriviNex.EasyOpcForms, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409", DefaultReadWrite = false)]
    public partial class UADataSetHeader : BriviNex.EasyOpc.UA.PubSub.UAPubSubHeader, ComTypes._UADataSetHeader, _System.IComparable<UADataSetHeader>
    {
        
        /// <summary>
        /// 
        /// </summary>
        public UADataSetHeader()
        {
        }  // constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dataSetHeader"></param>
        public UADataSetHeader([NotNull] UADataSetHeader dataSetHeader)
            : base((UAPubSubHeader)(BaseLib.Diagnostics.Always.PassThroughNonNull(dataSetHeader, "dataSetHeader")))
        {
        }  // constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="publisherId"></param>
        /// <param name="writerGroupId"></param>
        /// <param name="dataSetWriterId"></param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UADataSetHeader([NotNull] UAPublisherId publisherId, [ValueLimits(0, 65535)] int writerGroupId, [ValueLimits(0, 65535)] int dataSetWriterId)
        :
            this(BaseLib.Diagnostics.Always.PassThroughNonNull(publisherId, "publisherId"), writerGroupId, dataSetWriterId, _System.Guid.Empty)
        {
            // The chained constructor runs before this body; the same 0 to 65535 checks are
            // repeated in each overload, so out-of-range IDs throw ArgumentOutOfRangeException
            // whichever one is called.
            BaseLib.Diagnostics.Always.Requires<ArgumentOutOfRangeException>(writerGroupId >= 0 && writerGroupId <= 65535, "writerGroupId");
            BaseLib.Diagnostics.Always.Requires<ArgumentOutOfRangeException>(dataSetWriterId >= 0 && dataSetWriterId <= 65535, "dataSetWriterId");
        }  // constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="publisherId"></param>
        /// <param name="writerGroupId"></param>
        /// <param name="dataSetWriterId"></param>
        /// <param name="dataSetClassId"></param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UADataSetHeader([NotNull] UAPublisherId publisherId, [ValueLimits(0, 65535)] int writerGroupId, [ValueLimits(0, 65535)] int dataSetWriterId, _System.Guid dataSetClassId)
        :
            this(BaseLib.Diagnostics.Always.PassThroughNonNull(publisherId, "publisherId"), writerGroupId, dataSetWriterId, dataSetClassId, Configuration.UAConfigurationVersion.Null)
        {
            BaseLib.Diagnostics.Always.Requires<ArgumentOutOfRangeException>(writerGroupId >= 0 && writerGroupId <= 65535, "writerGroupId");
            BaseLib.Diagnostics.Always.Requires<ArgumentOutOfRangeException>(dataSetWriterId >= 0 && dataSetWriterId <= 65535, "dataSetWriterId");
        }  // constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="publisherId"></param>
        /// <param name="writerGroupId"></param>
        /// <param name="dataSetWriterId"></param>
        /// <param name="configurationVersion"></param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UADataSetHeader([NotNull] UAPublisherId publisherId, [ValueLimits(0, 65535)] int writerGroupId, [ValueLimits(0, 65535)] int dataSetWriterId, [NotNull] Configuration.UAConfigurationVersion configurationVersion)
        :
            this(BaseLib.Diagnostics.Always.PassThroughNonNull(publisherId, "publisherId"), writerGroupId, dataSetWriterId, _System.Guid.Empty, BaseLib.Diagnostics.Always.PassThroughNonNull(configurationVersion, "configurationVersion"))
        {
            BaseLib.Diagnostics.Always.Requires<ArgumentOutOfRangeException>(writerGroupId >= 0 && writerGroupId <= 65535, "writerGroupId");
            BaseLib.Diagnostics.Always.Requires<ArgumentOutOfRangeException>(dataSetWriterId >= 0 && dataSetWriterId <= 65535, "dataSetWriterId");
        }  // constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="publisherId"></param>
        /// <param name="writerGroupId"></param>
        /// <param name="dataSetWriterId"></param>
        /// <param name="dataSetClassId"></param>
        /// <param name="configurationVersion"></param>
        [Throws(typeof(ArgumentOutOfRangeException))]
        public UADataSetHeader([NotNull] UAPublisherId publisherId, [ValueLimits(0, 65535)] int writerGroupId, [ValueLimits(0, 65535)] int dataSetWriterId, _System.Guid dataSetClassId, [NotNull] Configuration.UAConfigurationVersion configurationVersion)
        :
            base(BaseLib.Diagnostics.Always.PassThroughNonNull(publisherId, "publisherId"), writerGroupId, dataSetWriterId, dataSetClassId, BaseLib.Diagnostics.Always.PassThroughNonNull(configurationVersion, "configurationVersion"))
        {
            BaseLib.Diagnostics.Always.Requires<ArgumentOutOfRangeException>(writerGroupId >= 0 && writerGroupId <= 65535, "writerGroupId");
            BaseLib.Diagnostics.Always.Requires<ArgumentOutOfRangeException>(dataSetWriterId >= 0 && dataSetWriterId <= 65535, "dataSetWriterId");
        }  // constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pubSubHeader"></param>
        public UADataSetHeader([NotNull] UAPubSubHeader pubSubHeader)
            : base(BaseLib.Diagnostics.Always.PassThroughNonNull(pubSubHeader, "pubSubHeader"))
        {
        }  // constructor

        /// <summary>
        /// 
        /// </summary>

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UADataSetHeader Null
        {
            // Every read gives a fresh default header, so mutating one result does not change
            // another.
            get
            {
                // Instances from Null are equal by value but not by reference.
                return new UADataSetHeader();
            }
        }  // Null


        #region Operators

        /// <summary>
        /// Determines whether two specified instances of the class are equal.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>An indication whether the left object is equal to the right object (both have the same state).</returns>
        public static bool operator ==([CanBeNull] UADataSetHeader left, [CanBeNull] UADataSetHeader right)
        {
            // Static object.Equals handles nulls first: two nulls are equal, one null is not.
            return Equals(left, right);
        }  // ==

        /// <summary>
        /// Determines whether two specified instances of the class are not equal.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>An indication whether the left object is not equal to the right object (one has different state than the other).</returns>
        public static bool operator !=([CanBeNull] UADataSetHeader left, [CanBeNull] UADataSetHeader right)
        {
            // Defined through Equals so that == and != always agree.
            return !Equals(left, right);
        }  // !=

        #endregion  // Operators


        #region IEquatable<UADataSetHeader> Members

        /// <summary>
        /// 
        /// </summary>
        /// <param name="other"></param>
        protected bool Equals([NotNull] UADataSetHeader other)
        {
            // Reached only through Equals(object) after the null check, but callers of this
            // protected method must still pass a non-null value.
            BaseLib.Diagnostics.Always.RequiresNotNull(other, "other");
            // Equality is exactly base equality; this class adds no state to compare.
            return base.Equals((UAPubSubHeader)other);
        }  // Equals

        #endregion  // IEquatable<UADataSetHeader> Members


        #region object overrides

        /// <summary>
        /// 
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Testing equality to null
            if (obj == null)  // Double-checking is faster if we are likely to get a non-null value
                return false;

            // Testing equality to self
            if (ReferenceEquals(this, obj))  // This type is mutable, but the check is still worth it
                return true;

            // Ensure the correct type - note that we know now that obj is not null
            if (obj.GetType() != this.GetType())
                return false;

            // Call the strongly-typed version
            return Equals((UADataSetHeader)obj);

        }  // Equals


        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // ReSharper disable BaseObjectGetHashCodeCallInGetHashCode
            return base.GetHashCode();
            // ReSharper restore BaseObjectGetHashCodeCallInGetHashCode
        }  // GetHashCode

        #endregion  // object overrides


        #region Cloning

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // The copy constructor keeps the runtime type, so a clone is equal to its source under
            // the type check in Equals.
            return DeepClone();
        }  // Clone

        #endregion  // Cloning


        #region IComparable<UADataSetHeader> Members

        /// <summary>
        /// 
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public int CompareTo([CanBeNull] UADataSetHeader other)
        {
            // Call the base method
            return base.CompareTo(other);
        }  // CompareTo

        #endregion  // IComparable<UADataSetHeader> Members


        #region Properties for COM exposure

        // Interface _UADataSetHeader

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetHeader.DisplayString
        {
            // Uses ToString from the base, so the COM display text matches .NET.
            get { return ToString(); }
        }  // _UADataSetHeader.DisplayString


        /// <summary>
        /// COM passes an untyped object; the cast throws InvalidCastException for a non-null
        /// argument of another type.
        /// </summary>
        int ComTypes._UADataSetHeader.CompareTo(object other)
        {
            // A null argument passes the cast and reaches CompareTo as null, whose handling comes
            // from the base.
            return CompareTo((UADataSetHeader)other);
        }  // _UADataSetHeader.CompareTo


        /// <summary>
        /// Gives COM clients the runtime type, since object.GetType is not reachable through a COM
        /// interface.
        /// </summary>
        _System.Type ComTypes._UADataSetHeader.GetType()
        {
            // object.GetType returns the runtime type, so derived types report their own type.
            return base.GetType();
        }  // GetType

        #endregion  // Properties for COM exposure


        #region Deep cloning

        /// <summary>
        /// 
        /// </summary>

        [NotNull]
        private UADataSetHeader DeepClone()
        {
            // Copies through the constructor that checks for null, so the clone has the same
            // publisher and writer IDs.
            return new UADataSetHeader(this);
        }  // DeepClone

        #endregion  // Deep cloning

    }  // UADataSetHeader
} // BriviNex.EasyOpc.UA.PubSub
