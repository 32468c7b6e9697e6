#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;

#endregion

namespace BriviNex.EasyOpc.UA
{
    /// <summary>
    /// Defines the local time that may or may not take daylight saving time into account.
    /// </summary>

    [Serializable]
    [BriviNex.BaseLib.Annotations.Designable]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3F4224AD-6683-4067-9270-A3D241544A56")]
    [ComDefaultInterface(typeof(ComTypes._UATimeZoneData))]
    [Description("Defines the local time that may or may not take daylight saving time into account.")]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(true), CLSCompliant(true)]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Instances(typeof(BriviNex.EasyOpc.UA.UATimeZoneData))]
    [Instances("BriviNex.EasyOpcFactory.UA.UATimeZoneDataInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public sealed class UATimeZoneData : BriviNex.BaseLib.Info, BriviNex.EasyOpc.UA.ComTypes._UATimeZoneData
    {
        #region Public constants

        /// <summary>
        /// The default value of the <see cref="DaylightSavingInOffset"/> property.
        /// </summary>

        public const bool DefaultDaylightSavingInOffset = false;


        /// <summary>
        /// The default value of the <see cref="Offset"/> property.
        /// </summary>

        public const short DefaultOffset = 0;

        #endregion


        #region Initialized data members

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _daylightSavingInOffset;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private short _offset;

        #endregion

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>

        public UATimeZoneData()
            : this((short) 0)
        {
        }


        /// <summary>
        /// Constructor with initialization.
        /// </summary>
        /// <param name="offset">The offset, in minutes, of local time from UTC.</param>

        public UATimeZoneData(short offset)
            : this(offset, false)
        {
        }


        /// <summary>
        /// Constructor with initialization.
        /// </summary>
        /// <param name="offset">The offset, in minutes, of local time from UTC.</param>
        /// <param name="daylightSavingInOffset">If TRUE, then friendly time is indicated in daylight saving time and offset includes the daylight saving
        /// correction. If FALSE then the offset does not include the daylight saving correction and daylight saving is ignored when computing the
        /// dependent time.</param>

        public UATimeZoneData(short offset, bool daylightSavingInOffset)
        {
            // Assigns through the property setters, so anything added to the setters also runs
            // here. The default constructor passes 0 and false, which equal DefaultOffset and
            // DefaultDaylightSavingInOffset.
            Offset = offset;
            DaylightSavingInOffset = daylightSavingInOffset;
        }


        /// <summary>
        /// Copy constructor.
        /// </summary>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public UATimeZoneData([NotNull] UATimeZoneData timeZoneData)
            : this(timeZoneData.Offset, timeZoneData.DaylightSavingInOffset)
        {
            ContractUtils.RequiresNotNull(timeZoneData, "timeZoneData");
            Contract.EndContractBlock();
        }


        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="info">The SerializationInfo to read the data from.</param>
        /// <param name="context">The source of this deserialization.</param>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        private UATimeZoneData([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, "info");

            DaylightSavingInOffset = info.GetBoolean("DaylightSavingInOffset");
            Offset = info.GetInt16("Offset");
        }

        #endregion


        #region Operators

        /// <summary>
        /// Equality operator.
        /// </summary>
        /// <param name="left">A <see cref="UATimeZoneData"/> to test for equality.</param>
        /// <param name="right">The other <see cref="UATimeZoneData"/> to test for equality.</param>
        /// <returns>True if both objects have identical values in all data members.</returns>

        public static bool operator ==([CanBeNull] UATimeZoneData left, [CanBeNull] UATimeZoneData right)
        {
            if (ReferenceEquals(left, right))
                return true;

            // The casts to object compare references only. Using == on the typed operands here
            // would call this operator again and recurse without end.
            if (((object) left == null) || ((object) right == null))
                return false;

            // Both operands are non-null at this point, and different references with the same
            // field values still compare equal.
            return left.Equals(right);
        }


        /// <summary>
        /// Inequality operator.
        /// </summary>
        /// <param name="left">A <see cref="UATimeZoneData"/> to test for inequality.</param>
        /// <param name="right">The other <see cref="UATimeZoneData"/> to test for inequality.</param>
        /// <returns>True if the two objects are not exactly equal</returns>

        public static bool operator !=([CanBeNull] UATimeZoneData left, [CanBeNull] UATimeZoneData right)
        {
            // Defined as the negation of ==, so the two operators always agree, including when
            // either side is null.
            return !(left == right);
        }

        #endregion


        #region Public properties

        /// <summary>
        /// If TRUE, then daylight saving time (DST) is in effect and offset includes the DST correction. If FALSE then the offset does not
        /// include the DST correction and DST may or may not have been in effect.
        /// </summary>

        [PropertyBehavior(true)]
        [DataMember, DefaultValue(false)]
        [ValidValue(false)]
        [ValidValue(true)]
        [Description("If TRUE, then daylight saving time (DST) is in effect and offset includes the DST correction." +
           " If FALSE then the offset does not include the DST correction and DST may or may not have been in effect.")]
        public bool DaylightSavingInOffset
        {
            get { return _daylightSavingInOffset; }
            set { _daylightSavingInOffset = value; }
        }


        /// <summary>
        /// The offset in minutes from UtcTime.
        /// </summary>

        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId = "CheckSpelling_UtcTime")]
        [DataMember, DefaultValue((short) 0)]
        [ValidValue(short.MinValue)]
        [ValidValue((short) (-23 * 60))] // -23:00 (-11:00 West of Date Line + 1:00 DST + 11:00 East of Date Line)
        [ValidValue((short) (-60))] // -1:00
        [ValidValue((short) (-1))] // -0:01
        [ValidValue((short) 0)] // 0:00
        [ValidValue((short) 1)] // 0:01
        [ValidValue((short) 60)] // 1:00
        [ValidValue((short) (23 * 60))] // 23:00 (-11:00 West of Date Line + 1:00 DST + 11:00 East of Date Line)
        [ValidValue(short.MaxValue)]
        [Description("The offset in minutes from UtcTime.")]
        public short Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        #endregion


        #region Object override

        /// <summary>
        /// Determines whether the specified Object is equal to the <see cref="UATimeZoneData"/> supplied as the right-hand operand.
        /// </summary>
        /// <param name="obj">The Object to compare.</param>
        /// <returns>True if objects are equal; False otherwise.</returns>

        [ContractVerification(false)]
        public override bool Equals(object obj)
        {
            // Requires an exact runtime type match, so an object of any other type is never equal
            // to this one, even if it has matching fields.
            if (ReferenceEquals(obj, null) || (GetType() != obj.GetType()))
                return false;

            UATimeZoneData other = (UATimeZoneData) obj;
            return Equals(other);
        }


        /// <summary>
        /// Determines whether the specified Object is equal to the <see cref="UATimeZoneData"/> supplied as the right-hand operand.
        /// </summary>
        /// <param name="other">The other object to compare.</param>
        /// <returns>True if objects are equal; False otherwise.</returns>

        [SuppressMessage("Microsoft.Design", "CA1011:ConsiderPassingBaseTypesAsParameters")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public bool Equals([CanBeNull] UATimeZoneData other)
        {
            if ((object) other == null)
                return false;

            // Value equality over both fields. Any new field must be added here, in GetHashCode,
            // in GetObjectData and in the XML read and write methods.
            bool result =
                (other.DaylightSavingInOffset == DaylightSavingInOffset) &&
                (other.Offset == Offset);

            return result;
        }


        /// <summary>
        /// Returns the hash code for this instance of <see cref="UATimeZoneData"/>.
        /// </summary>
        /// <returns>A hashcode for current <see cref="UATimeZoneData"/>.</returns>

        public override int GetHashCode()
        {
            // Offset * 397 cannot overflow: 397 times the short range of -32768 to 32767 stays
            // within about ±13.01 million. A bool hashes to 1 for true and 0 for false. Example:
            // Offset 60 with DST gives 23820 ^ 1 = 23821. Equal instances always produce equal
            // codes, because both inputs are the same fields that Equals compares.
            int result =
                DaylightSavingInOffset.GetHashCode() ^
                (Offset * 397);
            
            return result;
        }


        /// <summary>
        /// Returns text representing the value of this instance.
        /// </summary>
        /// <returns>A <see cref="string"/> containing text representing the value of this instance.</returns>

        public override string ToString()
        {
            TimeSpan timeSpan = TimeSpan.FromMinutes(Offset);
            const string hhMmFormat = @"hh\:mm";
            // The custom "hh" specifier drops the sign of a TimeSpan, so the sign is added as an
            // escaped literal. Zero gets no sign.
            string format1 =
                   (timeSpan < TimeSpan.Zero) ? (@"\-" + hhMmFormat)
                : (timeSpan == TimeSpan.Zero) ? hhMmFormat
                : (@"\+" + hhMmFormat);
            // Only the DST form uses the custom hh:mm format. Without DST the TimeSpan is written
            // in its default form. Examples: Offset -90 with DST gives "-01:30, DST", and Offset
            // 90 without DST gives "01:30:00". The hh:mm form shows only the hours and minutes
            // components, so whole days are not shown: 32767 minutes, which is 22 days 18:07,
            // prints "+18:07, DST".
            string format = DaylightSavingInOffset ? ("{0:" + format1 + "}, DST") : "{0}";

            // The invariant culture keeps the separators the same regardless of the current thread
            // culture.
            return string.Format(CultureInfo.InvariantCulture, format, timeSpan);
        }

        #endregion


        #region ICloneable methods

        /// <summary>
        /// Returns a copy of the <see cref="UATimeZoneData"/> instance.
        /// </summary>
        /// <returns>A copy of the <see cref="UATimeZoneData"/>.
        /// </returns>

        public override object Clone()
        {
            return DeepClone();
        }

        #endregion


        #region ISerializable

        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info"
        ///>The SerializationInfo to populate with data.</param>
        /// <param name="context">The destination for this serialization.</param>

        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        [SecurityCritical]
        public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
        {
            NoContract.RequiresNotNull(info, "info");

            // base
            base.GetObjectData(info, context);

            // own data
            info.AddValue("DaylightSavingInOffset", DaylightSavingInOffset);
            // These key strings form the binary serialized shape. Renaming them breaks reading
            // data written by the other name.
            info.AddValue("Offset", Offset);
        }

        #endregion


        #region ComTypes._UATimeZoneData implementation


        #region COM-readable aliases for protected or private members


        // Gives COM clients the ToString text, since they cannot call the object's override
        // directly.
        string ComTypes._UATimeZoneData.DisplayString
        {
            get { return ToString(); }
        }

        #endregion


        #region "Hidden" inherited methods

        // Explicit implementation that exposes GetType on the COM interface. It returns the same
        // runtime type as the public method.
        Type ComTypes._UATimeZoneData.GetType()
        {
            return (base.GetType());
        }

        #endregion


        #endregion


        #region Internal overriddables

        /// <summary>
        /// Reads the XML representation from the supplied reader.
        /// </summary>
        /// <param name="reader"
        /// >The XML reader from which the XML representation will be read.</param>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(System.Xml.XmlReader reader)
        {
            // The base element content must be read first, because the reader moves forward
            // through the content in the same order that WriteXmlElement wrote it.
            base.ReadXmlElement(reader);

            // Elements are read in the order they are written: DaylightSavingInOffset, then
            // Offset. The defaults false and 0 must stay equal to the ones given in
            // WriteXmlElement and to the DefaultValue attributes.
            DaylightSavingInOffset = reader.ReadElementContentAsBooleanWithDefault("DaylightSavingInOffset",
                XmlNs, false);

            Offset = reader.ReadElementContentAsShortWithDefault("Offset",
                XmlNs, 0);
        }


        /// <summary>
        /// Writes the XML representation to the supplied writer.
        /// </summary>
        /// <param name="writer"
        /// >The XML writer to which the XML representation will be written.</param>

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(System.Xml.XmlWriter writer)
        {
            // The base content is written first, to match the order that ReadXmlElement expects.
            base.WriteXmlElement(writer);

            writer.WriteElementStringAsBooleanWithDefault("DaylightSavingInOffset",
                XmlNs, DaylightSavingInOffset, false);
            // The default 0 here must match the default used when reading Offset, so a value
            // written with this default reads back unchanged.
            writer.WriteElementStringAsShortWithDefault("Offset",
                XmlNs, Offset, 0);
        }

        #endregion


        #region Internal constants, properties, methods

        [NotNull]
        private string XmlNs
        {
            get { ContractUtils.EnsuresNotNullResult<string>(); return default(string); }
        }


        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private UATimeZoneData DeepClone()
        {
            ContractUtils.EnsuresNotNullResult<UATimeZoneData>();
            return default(UATimeZoneData);
        }


        [ContractInvariantMethod, UsedImplicitly]
        private void ObjectInvariant()
        {
        }

        #endregion
    }
}
