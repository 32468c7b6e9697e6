using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Conversion;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;

namespace BriviNex.EasyOpc.DataAccess.Extensions
{
    /// <summary>
    /// Contains DA item property values.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase"), Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public partial class DAItemPropertyRecord
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <seealso cref="DAPropertyIds.Default"/>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemPropertyRecord()
        {
            // Sets every non-nullable reference property to an empty value so the object invariant
            // holds from the first use; without this call the invariant check on those properties
            // would fail.
            Construct();
        }

        /// <summary>
        /// Constructor from another item property record.
        /// </summary>
        /// <param name="itemPropertyRecord">
        /// The item property record that contains values to use to initialize this item property record.
        /// </param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAItemPropertyRecord([NotNull] DAItemPropertyRecord itemPropertyRecord)
        {
            // Only the argument is checked here; no property of the given record is copied, and
            // Construct is not called, so the reference-typed properties stay null after this
            // constructor.
            ContractUtils.RequiresNotNull(itemPropertyRecord, "itemPropertyRecord");
        }

        public static bool operator ==([CanBeNull] DAItemPropertyRecord itemPropertyRecord1,
            [CanBeNull] DAItemPropertyRecord itemPropertyRecord2)
        {
            // Reference equality also covers both operands being null, so two null records compare
            // equal.
            if (ReferenceEquals(itemPropertyRecord1, itemPropertyRecord2))
                return true;
            // Exactly one operand is null at this point, which makes the records unequal.
            if (ReferenceEquals(itemPropertyRecord1, null) || ReferenceEquals(itemPropertyRecord2, null))
                return false;
            // The cast to object selects the virtual Equals(object) override instead of the
            // protected Equals(DAItemPropertyRecord), so the exact runtime types are compared
            // first.
            return itemPropertyRecord1.Equals((object)itemPropertyRecord2);
        }

        public static bool operator !=([CanBeNull] DAItemPropertyRecord conditionElement1,
            [CanBeNull] DAItemPropertyRecord conditionElement2)
        {
            // Defined through == so that the two operators can never disagree.
            return !(conditionElement1 == conditionElement2);
        }

        /// <summary>
        /// Gets or sets the value of OPC DA 2.0 or 3.0 AccessRights property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public DAAccessRight AccessRights { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC AE 1.0 AlarmAreaList property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public string[] AlarmAreaList { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC AE 1.0 AlarmQuickHelp property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string AlarmQuickHelp { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC AE 1.0 CloseLabel property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string CloseLabel { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC AE 1.0 ChangeRateLimit property.
        /// </summary>
        public double ChangeRateLimit { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC AE 1.0 ConditionLogic property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string ConditionLogic { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC AE 1.0 ConditionStatus property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string ConditionStatus { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC DA 2.0 or 3.0 DataType property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public VarType DataType { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC DA 2.0 or 3.0 Deadband property.
        /// </summary>
        public double Deadband { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC DA 2.0 or 3.0 Description property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC AE 1.0 DeviationLimit property.
        /// </summary>
        public double DeviationLimit { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC DA 2.0 EUInfo property.
        /// </summary>
        [CanBeNull]
        [SuppressMessage("Microsoft.Performance", "CA1819:PropertiesShouldNotReturnArrays")]
        public string[] EUInfo { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC DA 2.0 or 3.0 EUType property.
        /// </summary>
        public int EUType { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC DA 2.0 or 3.0 EUUnits property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string EUUnits { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC DA 2.0 or 3.0 HighEU property.
        /// </summary>
        public double HighEU { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC AE 1.0 HighHighLimit property.
        /// </summary>
        public double HighHighLimit { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC DA 2.0 or 3.0 HighIR property.
        /// </summary>
        public double HighIR { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC AE 1.0 HighLimit property.
        /// </summary>
        public double HighLimit { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC AE 1.0 LimitExceeded property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string LimitExceeded { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC DA 2.0 or 3.0 LowEU property.
        /// </summary>
        public double LowEU { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC DA 2.0 or 3.0 LowIR property.
        /// </summary>
        public double LowIR { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC AE 1.0 LowLimit property.
        /// </summary>
        public double LowLimit { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC AE 1.0 LowLowLimit property.
        /// </summary>
        public double LowLowLimit { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC AE 1.0 OpenLabel property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string OpenLabel { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC AE 1.0 PrimaryAlarmArea property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string PrimaryAlarmArea { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC DA 2.0 or 3.0 Quality property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public DAQuality Quality { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC DA 3.0 ScanRate property.
        /// </summary>
        public float ScanRate { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC AE 1.0 SoundFile property.
        /// </summary>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public string SoundFile { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC DA 2.0 or 3.0 Timestamp property.
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC DA 2.0 or 3.0 TimeZone property.
        /// </summary>
        public int TimeZone { get; set; }

        /// <summary>
        /// Gets or sets the value of OPC DA 2.0 or 3.0 Value property.
        /// </summary>
        [CanBeNull]
        public object Value { get; set; }

        /// <summary>
        /// Determines whether this item property record can contain a value of a standard property represented by a given property ID,
        /// which is null.
        /// </summary>
        /// <param name="propertyId">The property whose null value capability is queried.</param>
        /// <returns><c>true</c> if the value can be null; <c>false</c> otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        public virtual bool CanHaveNullValue([NotNull] DAPropertyId propertyId)
        {
            // Virtual so that a derived record can allow null for selected properties; this base
            // record allows null for none of them.
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            return false;
        }

        public override bool Equals([CanBeNull] object obj)
        {
            // Requires the exact same runtime type, so a derived record never equals a base record
            // even when every value matches, and the relation stays symmetric.
            if (obj == null || GetType() != obj.GetType())
                return false;
            DAItemPropertyRecord other = (DAItemPropertyRecord)obj;
            // The cast makes this resolve to the protected typed overload; the override itself is
            // not called again.
            return Equals(other);
        }

        public override int GetHashCode()
        {
            // XOR of the hashes of all property values, so the result does not depend on the order
            // in which PropertyIds lists them. Two equal values cancel out; for example, a hash of
            // 5 combined with another hash of 5 gives 0.
            return PropertyIds.Select(GetProperty).Aggregate(0, (current, value) => current ^ ObjectUtilities.GetHashCode(value));
        }

        /// <summary>
        /// Gets a value of a property represented by a given property ID from this item property record.
        /// </summary>
        /// <param name="propertyId">The property to get.</param>
        /// <returns>The value of the property.</returns>
        [CanBeNull]
        public object GetProperty([NotNull] DAPropertyId propertyId)
        {
            // The argument is checked first, so a null ID fails the contract instead of yielding a
            // null value.
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            return null;
        }

        /// <summary>
        /// Determines whether this item property record has a given property ID defined among the standard properties.
        /// </summary>
        /// <param name="propertyId">The property ID to search for.</param>
        /// <returns><c>true</c> if the property ID is defined; <c>false</c> otherwise.</returns>
        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
        public bool HasProperty([NotNull] DAPropertyId propertyId)
        {
            // Only the argument is validated; the result in this body is false for every ID.
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            return false;
        }

        /// <summary>
        /// Associates a value of a property represented by a given property ID on this item property record.
        /// </summary>
        /// <param name="propertyId">The property to set.</param>
        /// <param name="value">The value of the property to set.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        public virtual void PutProperty([NotNull] DAPropertyId propertyId, [CanBeNull] object value)
        {
            // Callers may pass null for value; only the property ID is required.
            ContractUtils.RequiresNotNull(propertyId, "propertyId");
            // Value can be null, it's OK
        }

        /// <summary>
        /// Attempts to get a value of a property represented by a given property ID from this item property record.
        /// </summary>
        /// <param name="propertyId">The property ID whose value is to be retrieved.</param>
        /// <param name="value">The value of the property that was found, or <c>null</c>, if the property ID was not found.</param>
        /// <returns><c>true</c> if property ID was found, <c>false</c> otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public virtual bool TryGetProperty([NotNull] DAPropertyId propertyId, [CanBeNull] out object value)
        {
            // The out parameter is assigned before returning, as C# requires; it is null whenever
            // the result is false.
            ContractUtils.RequiresNotNull(propertyId, "propertyId");

            value = null;
            return false;
        }

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] DAItemPropertyRecord other)
        {
            // Callers reach this overload only through Equals(object), which has already rejected
            // null and a different runtime type.
            ContractUtils.RequiresNotNull(other, "other");
            return false;
        }

        private void Construct()
        {
            // Each assignment below supplies the empty value that ObjectInvariant requires to be
            // non-null. If a non-nullable property is added, it needs a default here and a line in
            // ObjectInvariant.
            AccessRights = DAAccessRights.None;
            AlarmAreaList = new string[0];
            AlarmQuickHelp = string.Empty;
            CloseLabel = string.Empty;
            ConditionLogic = string.Empty;
            ConditionStatus = string.Empty;
            DataType = VarTypes.Empty;
            Description = string.Empty;
            EUUnits = string.Empty;
            LimitExceeded = string.Empty;
            OpenLabel = string.Empty;
            PrimaryAlarmArea = string.Empty;
            // Relies on an implicit conversion from the integer 0 to DAQuality so that Quality is
            // non-null.
            Quality = 0;
            SoundFile = string.Empty;
        }

        /// <summary>
        /// Code Contracts checks these conditions after every public member when runtime checking
        /// is enabled; each one matches a property marked NotNull with an InvalidValue(null) rule.
        /// </summary>
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(AccessRights != null);
            Contract.Invariant(AlarmAreaList != null);
            Contract.Invariant(AlarmQuickHelp != null);
            Contract.Invariant(CloseLabel != null);
            Contract.Invariant(ConditionLogic != null);
            Contract.Invariant(ConditionStatus != null);
            Contract.Invariant(DataType != null);
            Contract.Invariant(Description != null);
            Contract.Invariant(EUUnits != null);
            Contract.Invariant(LimitExceeded != null);
            Contract.Invariant(OpenLabel != null);
            Contract.Invariant(PrimaryAlarmArea != null);
            Contract.Invariant(Quality != null);
            Contract.Invariant(SoundFile != null);
        }
    }
}
