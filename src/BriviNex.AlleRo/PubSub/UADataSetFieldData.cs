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

    [Description("Contains data about the received dataset field.")]
    [Designable]
    [DisplayName("OPC UA DataSet Field Data")]
    [_System.Runtime.InteropServices.GuidAttribute("7CD4DBEC-7E71-4AF5-9479-7B9129E69941")]
    [_System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [_System.Runtime.InteropServices.ClassInterfaceAttribute(_System.Runtime.InteropServices.ClassInterfaceType.None)]
    [_System.Runtime.InteropServices.ComDefaultInterfaceAttribute(typeof(ComTypes._UADataSetFieldData))]
    [_System.SerializableAttribute]
    public partial class UADataSetFieldData : BriviNex.EasyOpc.UA.UADataValue,  ComTypes._UADataSetFieldData, _System.IFormattable
    {

        /// <summary>
        /// 
        /// </summary>
        public UADataSetFieldData()
        {
        }  // constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="value"></param>
        public UADataSetFieldData([CanBeNull] object value)
            : base(value)
        {
        }  // constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="statusCode"></param>
        /// <param name="sourceTimestamp"></param>
        /// <param name="sourcePicoseconds"></param>
        /// <param name="serverTimestamp"></param>
        /// <param name="serverPicoseconds"></param>
        public UADataSetFieldData([CanBeNull] object value, [NotNull] UAStatusCode statusCode, _System.DateTime sourceTimestamp, int sourcePicoseconds, _System.DateTime serverTimestamp, int serverPicoseconds)
            : base(value, BaseLib.Diagnostics.Always.PassThroughNonNull(statusCode, "statusCode"), sourceTimestamp, sourcePicoseconds, serverTimestamp, serverPicoseconds)
        {
        }  // constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dataSetFieldData"></param>
        public UADataSetFieldData([NotNull] UADataSetFieldData dataSetFieldData)
            : base((UADataValue)(BaseLib.Diagnostics.Always.PassThroughNonNull(dataSetFieldData, "dataSetFieldData")))
        {
        }  // constructor

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dataValue"></param>
        public UADataSetFieldData([NotNull] UADataValue dataValue)
        :
            this((BaseLib.Diagnostics.Always.PassThroughNonNull(dataValue, "dataValue")).Value,
                (BaseLib.Diagnostics.Always.PassThroughNonNull(dataValue, "dataValue")).StatusCode,
                (BaseLib.Diagnostics.Always.PassThroughNonNull(dataValue, "dataValue")).SourceTimestamp,
                (BaseLib.Diagnostics.Always.PassThroughNonNull(dataValue, "dataValue")).SourcePicoseconds,
                (BaseLib.Diagnostics.Always.PassThroughNonNull(dataValue, "dataValue")).ServerTimestamp,
                (BaseLib.Diagnostics.Always.PassThroughNonNull(dataValue, "dataValue")).ServerPicoseconds)
        {
        }  // constructor

        /// <summary>
        /// 
        /// </summary>

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [NotNull]
        public static UADataSetFieldData Null
        {
            // Returns a new default instance on every read, so callers may mutate the result
            // without affecting other users of Null.
            get
            {
                // Two reads of Null give distinct objects that are equal by value but not by
                // reference.
                return new UADataSetFieldData();
            }
        }  // Null


        #region Operators

        /// <summary>
        /// Determines whether two specified instances of the class are equal.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>An indication whether the left object is equal to the right object (both have the same state).</returns>
        public static bool operator ==([CanBeNull] UADataSetFieldData left, [CanBeNull] UADataSetFieldData right)
        {
            // Static object.Equals handles null on either side before reaching the overridden
            // Equals, so two nulls compare equal and one null compares unequal.
            return Equals(left, right);
        }  // ==

        /// <summary>
        /// Determines whether two specified instances of the class are not equal.
        /// </summary>
        /// <param name="left">The first instance.</param>
        /// <param name="right">The second instance.</param>
        /// <returns>An indication whether the left object is not equal to the right object (one has different state than the other).</returns>
        public static bool operator !=([CanBeNull] UADataSetFieldData left, [CanBeNull] UADataSetFieldData right)
        {
            // Defined through Equals so that == and != can never disagree.
            return !Equals(left, right);
        }  // !=

        #endregion  // Operators



        /// <summary>
        /// 
        /// </summary>

        [Category("Classification")]
        [ColumnDisplay(RefinementRank = 2)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Determines whether there is a (non-default) server timestamp in the data value.")]
        [DisplayName("Has Server Timestamp")]
        [System.ComponentModel.DefaultValue(false)]
        [IsValueEvident(true)]
        public bool HasServerTimestamp
        {
            // Re-exposes the base member under this class so its display attributes apply; the
            // value is whatever the base reports.
            get
            {
                return base.HasServerTimestamp;
            }
        }  // HasServerTimestamp.get

        /// <summary>
        /// 
        /// </summary>

        [Category("Classification")]
        [ColumnDisplay(RefinementRank = 2)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("Determines whether there is a (non-default) source timestamp in the data value.")]
        [DisplayName("Has Source Timestamp")]
        [System.ComponentModel.DefaultValue(false)]
        [IsValueEvident(true)]
        public bool HasSourceTimestamp
        {
            // Same pattern as HasServerTimestamp: only attributes are added, the value comes from
            // the base.
            get
            {
                return base.HasSourceTimestamp;
            }
        }  // HasSourceTimestamp.get

        /// <summary>
        /// 
        /// </summary>

        [ColumnDisplay(Categorized = true)]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [Description("The status code associated with the value (default value is \"Good\").")]
        [System.ComponentModel.DataAnnotations.Display(AutoGenerateField = true, Order = 6, ShortName = "Status\nCode")]
        [DisplayName("Status Code")]
        [IsValueEvident(true)]
        [ValidValues(typeof(UAStatusCode))]
        [ValidValues("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [PropertyBehavior(true)]
        public UAStatusCode StatusCode
        {
            // Reads straight through to the base; the setter is the only place this class adds a
            // rule.
            get
            {
                return base.StatusCode;
            }
            set
            {
                // Null is rejected here with an exception named after "value", so StatusCode is
                // never null through this setter, which ToString relies on.
                base.StatusCode = BaseLib.Diagnostics.Always.PassThroughNonNull(value, "value");
            }
        }  // StatusCode.set




        #region IEquatable<UADataSetFieldData> Members

        /// <summary>
        /// 
        /// </summary>
        /// <param name="other"></param>
        protected bool Equals([NotNull] UADataSetFieldData other)
        {
            // Equality is exactly the base value comparison; this class adds no state of its own
            // to compare.
            return base.Equals((UADataValue)(BaseLib.Diagnostics.Always.PassThroughNonNull(other, "other")));
        }  // Equals

        #endregion  // IEquatable<UADataSetFieldData> Members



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
            return Equals((UADataSetFieldData)obj);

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

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // By definition, the value should act like a primitive, so we need the possible non-null value which is not empty...
            string valueText = string.Empty;
            // An empty value adds no text, so the result can start directly with a timestamp or
            // with "; ".
            if (HasValue)
                valueText = BaseLib.Utilities.Internal.StringUtilities.FormatValue(Value) + " {" + ValueTypeName + "}";
            // Since the source timestamps are associated with the value, we should show it. But keep in mind that source timestamps could be zero, sometimes.
            if ((SourceTimestamp != _System.DateTime.MinValue) || (SourcePicoseconds != 0))
            {
                // A timestamp of DateTime.MinValue with zero picoseconds counts as absent and is
                // omitted; a nonzero picosecond part alone is enough to print it.
                string timestampText = UAPubSubUtilities.FormatTimestampAndPicoseconds(SourceTimestamp, SourcePicoseconds);
                // One "@" marks the source timestamp, so a parser can tell it from the server
                // timestamp that follows.
                valueText += " @" + timestampText;
            }
            // Since the server timestamps are associated with the value, we should show it. But keep in mind that server timestamps could be zero, sometimes.
            if ((ServerTimestamp != _System.DateTime.MinValue) || (ServerPicoseconds != 0))
            {
                // Uses the same absence rule as the source timestamp: MinValue with zero
                // picoseconds is skipped.
                string serverTimestampText = UAPubSubUtilities.FormatTimestampAndPicoseconds(ServerTimestamp, ServerPicoseconds);
                // The doubled "@@" marks the server timestamp. With both timestamps and a Good
                // status, the text is shaped like "5 {Int32} @t1 @@t2; Good".
                valueText += " @@" + serverTimestampText;
            }
            // By definition, the bad status code also has a text representation...
            string statusCodeText = StatusCode.ToString();
            // The "; " separator and status text are always present, even when nothing else is
            // printed.
            return valueText + "; " + statusCodeText;
        }  // ToString


        #endregion  // object overrides


        #region Cloning

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // Cloning goes through the copy constructor, so a clone keeps this runtime type and
            // compares equal to the original.
            return DeepClone();
        }  // Clone

        #endregion  // Cloning


        #region IFormattable Members

        /// <summary>
        /// 
        /// </summary>
        /// <param name="format"></param>
        /// <param name="formatProvider"></param>
        /// <returns></returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // The format is ignored here, as we do not know what kind of values we contain.
            return ToString();
        }  // ToString

        #endregion  // IFormattable Members


        #region Properties for COM exposure

        // Interface _UADataSetFieldData

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        string ComTypes._UADataSetFieldData.DisplayString
        {
            // COM clients get the same text as ToString, including the "@" and "@@" timestamp
            // markers.
            get { return ToString(); }
        }  // _UADataSetFieldData.DisplayString


        /// <summary>
        /// The COM members below forward through the base COM interface, so COM callers and .NET
        /// callers see the same stored timestamps.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _System.DateTime ComTypes._UADataSetFieldData.ServerTimestamp
        {
            // The explicit cast picks the base interface implementation; calling the property on
            // this interface here would recurse forever.
            get { return ((BriviNex.EasyOpc.UA.ComTypes._UADataValue)this).ServerTimestamp; }
            // Writes reach base state, so values set from COM are visible to .NET code and to
            // ToString.
            set { ((BriviNex.EasyOpc.UA.ComTypes._UADataValue)this).ServerTimestamp = value; }
        }  // _UADataSetFieldData.ServerTimestamp


        /// <summary>
        /// The local-time variant is forwarded the same way; any conversion happens in the base.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _System.DateTime ComTypes._UADataSetFieldData.ServerTimestampLocal
        {
            // Cast to the base interface to avoid recursing into this member.
            get { return ((BriviNex.EasyOpc.UA.ComTypes._UADataValue)this).ServerTimestampLocal; }
            // Sets the same base state as the UTC setter, through its local-time view.
            set { ((BriviNex.EasyOpc.UA.ComTypes._UADataValue)this).ServerTimestampLocal = value; }
        }  // _UADataSetFieldData.ServerTimestampLocal


        /// <summary>
        /// Forwarded to the base COM interface like the server timestamp.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _System.DateTime ComTypes._UADataSetFieldData.SourceTimestamp
        {
            // The cast avoids self-recursion through the explicit implementation.
            get { return ((BriviNex.EasyOpc.UA.ComTypes._UADataValue)this).SourceTimestamp; }
            // Writes reach base state, so ToString sees source timestamps set from COM.
            set { ((BriviNex.EasyOpc.UA.ComTypes._UADataValue)this).SourceTimestamp = value; }
        }  // _UADataSetFieldData.SourceTimestamp


        /// <summary>
        /// Local-time view of the source timestamp, forwarded to the base.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        _System.DateTime ComTypes._UADataSetFieldData.SourceTimestampLocal
        {
            // Cast to the base interface to avoid recursion.
            get { return ((BriviNex.EasyOpc.UA.ComTypes._UADataValue)this).SourceTimestampLocal; }
            // Forwarded so COM writes update the shared base state.
            set { ((BriviNex.EasyOpc.UA.ComTypes._UADataValue)this).SourceTimestampLocal = value; }
        }  // _UADataSetFieldData.SourceTimestampLocal


        /// <summary>
        /// Gives COM clients the runtime type, since object.GetType is not reachable through a COM
        /// interface.
        /// </summary>
        _System.Type ComTypes._UADataSetFieldData.GetType()
        {
            // base.GetType is object.GetType, so derived types report their own type.
            return base.GetType();
        }  // GetType

        #endregion  // Properties for COM exposure


        #region Helpers

        /// <summary>
        /// 
        /// </summary>
        protected void ResetStatusCode()
        {
            // The setter rejects null, so DefaultStatusCode must be non-null for this reset to
            // succeed.
            StatusCode = UADataValue.DefaultStatusCode;
        }  // ResetStatusCode

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        protected bool ShouldSerializeStatusCode()
        {
            // Paired with ResetStatusCode by the ShouldSerialize/Reset naming pattern, so a status
            // equal to the default is treated as unchanged.
            return StatusCode != UADataValue.DefaultStatusCode;
        }  // ShouldSerializeStatusCode

        #endregion  // Helpers


        #region Deep cloning

        /// <summary>
        /// 
        /// </summary>

        [NotNull]
        private UADataSetFieldData DeepClone()
        {
            // The copy constructor rejects null, but this is never null here.
            return new UADataSetFieldData(this);
        }  // DeepClone

        #endregion  // Deep cloning


    }  // UADataSetFieldData
} // BriviNex.EasyOpc.UA.PubSub
