using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Xml;
using System.Xml.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.ComTypes;
using BriviNex.BaseLib.OperationModel.Formatting;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities;
using BriviNex.BaseLib.Xml;
using BriviNex.EasyOpc.DataAccess.OperationModel.ComTypes;
using BriviNex.EasyOpc.DataAccess.OperationModel.Formatting;

namespace BriviNex.EasyOpc.DataAccess.OperationModel
{
    #region Anchor
    /// <summary>
    /// Holds result of an operation in form of a <see cref="DAVtq"/> (%value, timestamp, and quality).
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_DAVtqResult))]
    [SuppressMessage("BriviNex.Interoperability", "CX1428:MaximumOneNewComVisibleInterface")]
    [Guid("6075EE51-ED43-48F6-A61C-B7E814D7C7B0")]
    [ComVisible(true)]
    [Description("Holds result of an operation in form of a <DAVtq> (value, timestamp, and quality).")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [CLSCompliant(true)]
    [Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
        MessageId = "CheckSpelling_DAVtq")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [InheritTesters(false)]
    [Instances("BriviNex.EasyOpcFactory.DataAccess.OperationModel.DAVtqResultInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    #endregion
    [KnownType(typeof(DAVtq))]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_OperationResult))]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    public class DAVtqResult : OperationResult, _DAVtqResult
    {
        [NotNull]
        private static readonly DAVtqResultFormatter VtqResultFormatter = new DAVtqResultFormatter();

        [CanBeNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAVtq _vtq;

        #region Construction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DAVtqResult()
        {
        }

        #region Anchor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">An arbitrary object to be returned as part of the operation result;
        /// typically, this object would be in some way linked to the original function call.</param>
        /// <param name="vtq"><see cref="DAVtq"/>.</param>
        #endregion
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAVtqResult([CanBeNull] Object state, [NotNull] DAVtq vtq)
            : base(state)
        {
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));

            _vtq = vtq;
        }

        #region Anchor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">An arbitrary object to be returned as part of the operation result;
        /// typically, this object would be in some way linked to the original function call.</param>
        /// <param name="exception"><see cref="Exception"/> object holding the exception information that occurred during the method call, or
        /// <b>null</b> if the method call was successful.</param>
        /// <param name="errorCode">Error code (HRESULT value) of the exception; unused (any value) if
        /// <paramref name="exception"/> is <b>null</b>.</param>
        #endregion
        public DAVtqResult([CanBeNull] Object state, [CanBeNull] Exception exception, int errorCode)
            : base(state, exception, errorCode)
        {
            Contract.Requires((exception == null) || (errorCode <= 0));
            Contract.Requires((exception != null) || (errorCode >= 0));

        }

        #region Anchor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="state">An arbitrary object to be returned as part of the operation result;
        /// typically, this object would be in some way linked to the original function call.</param>
        /// <param name="exception"><see cref="Exception"/> object holding the exception information that occurred during the method call, or
        /// <b>null</b> if the method call was successful.</param>
        /// <param name="errorCode">Error code (HRESULT value) of the exception; unused (any value) if
        /// <paramref name="exception"/> is <b>null</b>.</param>
        /// <param name="vtq"><see cref="DAVtq"/>.</param>
        #endregion
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DAVtqResult([CanBeNull] Object state, [CanBeNull] Exception exception, int errorCode, [CanBeNull] DAVtq vtq)
            : base(state, exception, errorCode)
        {
            Contract.Requires((exception == null) || (errorCode <= 0));
            Contract.Requires((exception != null) || (errorCode >= 0));

            _vtq = vtq;
        }
        #endregion

        #region Additional Constructors

        internal DAVtqResult([NotNull] DAVtqResult vtqResult)
            : this(vtqResult.State, vtqResult.Exception, vtqResult.ErrorCode,
                (vtqResult.Vtq == null ? null : new DAVtq(vtqResult.Vtq)))
        {
            ContractUtils.RequiresNotNull(vtqResult, nameof(vtqResult));
        }


        /// <summary>
        /// Constructor used for de-serialization.
        /// </summary>
        /// <param name="info">Object that holds all the data needed to serialize or deserialize this instance.</param>
        /// <param name="context">Describes the source and destination of the serialized stream specified by <paramref name="info"/>.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        protected DAVtqResult([NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            ContractUtils.RequiresNotNull(info, nameof(info));
            _vtq = (DAVtq)info.GetValue("Vtq", typeof(DAVtq));
        }


        #endregion

        #region Operators

        /// <summary>
        /// Determines whether two specified instances of <see cref="DAVtqResult"/> are equal.
        /// </summary>
        /// <param name="vtqResult1">The first instance to compare.</param>
        /// <param name="vtqResult2">The second instance to compare.</param>
        /// <returns><b>true</b> if both instances are equal; otherwise, <b>false</b>.
        /// </returns>
        /// <exclude/>
        public static bool operator ==([CanBeNull] DAVtqResult vtqResult1, [CanBeNull] DAVtqResult vtqResult2)
        {
            if (Object.ReferenceEquals(vtqResult1, vtqResult2))
                return true;
            if (((object)vtqResult1 == null) || ((object)vtqResult2 == null))
                return false;
            return vtqResult1.Equals(vtqResult2);
        }

        /// <summary>
        /// Determines whether two specified instances of <see cref="DAVtqResult"/> are not equal.
        /// </summary>
        /// <param name="vtqResult1">The first instance to compare.</param>
        /// <param name="vtqResult2">The second instance to compare.</param>
        /// <returns><b>true</b> if both instances are not equal; otherwise, <b>false</b>.
        /// </returns>
        /// <exclude/>
        public static bool operator !=([CanBeNull] DAVtqResult vtqResult1, [CanBeNull] DAVtqResult vtqResult2)
        {
            return (!(vtqResult1 == vtqResult2));
        }

        #endregion

        #region Contract Invariants

#if (CONTRACTS_FULL)
        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
            Contract.Invariant(VtqResultFormatter != null);
        }
#endif

        #endregion


        #region ca Properties

        #region Anchor
        /// <summary>
        /// Status information.
        /// </summary>
        /// <see cref="StatusInfo"/>
        #endregion
        [DefaultValue(StatusInfo.Unknown)]
        [ValidValue(StatusInfo.Good)]
        [ValidValue(StatusInfo.Bad)]
        [ValidValue(StatusInfo.Uncertain)]
        [ValidValue(StatusInfo.Unknown)]
        [Description("Status information.")]
        [XmlIgnore]
        public StatusInfo StatusInfo
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get
            {
                if (Exception != null)
                    return StatusInfo.Unknown;
                if (Vtq == null)
                    return StatusInfo.Unknown;
                return Vtq.Quality.StatusInfo;
            }
        }

        #region Anchor
        /// <summary>
        /// Gets or sets a <see cref="DAVtq">DAVtq</see> (value, timestamp and quality) that is a successful result of the operation.
        /// </summary>
        /// <see cref="DAVtq"/>
        #endregion
        [DefaultValue(null)]
        [ValidValues("BriviNex.EasyOpcFactory.DataAccess.DAVtqInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
        [PropertyBehavior(true)]
        [SuppressMessage("BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard",
            MessageId = "CheckSpelling_DAVtq")]
        [Description("Gets or sets a DAVtq (value, timestamp and quality) that is a successful result of the operation.")]
        public DAVtq Vtq
        {
            [System.Diagnostics.Contracts.Pure]
            [JetBrains.Annotations.Pure]
            get { return _vtq; }
        }


        #endregion

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// true if the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>; otherwise, false.
        /// </returns>
        /// <param name="obj">The <see cref="T:System.Object"/> to compare with the current <see cref="T:System.Object"/>. </param>
        public override bool Equals(Object obj)
        {
            if ((obj == null) || (GetType() != obj.GetType()))
                return (false);
            return Equals((DAVtqResult) obj);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            return (base.GetHashCode() ^ ObjectUtilities.GetHashCode(Vtq) ^ 0);
        }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public override Object Clone()
        {
            return DeepClone();
        }

        #region Interface Methods

        /// <summary>
        /// Populates a <see cref="SerializationInfo"/> object with the data needed to serialize the current object.
        /// </summary>
        /// <param name="info">Object that holds all the data needed to serialize or deserialize this instance.</param>
        /// <param name="context">Describes the source and destination of the serialized stream specified by <paramref name="info"/>.</param>
        [SecurityCritical]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#0")]
        [SuppressMessage("BriviNex.Interoperability", "CX1421:VBScriptCompatibility", MessageId = "#1")]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
        public override void GetObjectData([NotNull] System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            #region Contract

            NoContract.RequiresNotNull(info, "info");

            #endregion

            base.GetObjectData(info, context);
            info.AddValue("Vtq", Vtq);
        }

        #endregion


        #region ca _DAVtqResult Members

        string _DAVtqResult.DisplayString
        {
            get { return ToString(); }
        }

        void _DAVtqResult.SetState(Object state)
        {
            base.SetState(state);
        }

        Type _DAVtqResult.GetType()
        {
            return base.GetType();
        }

        #endregion

        #region Overridden Methods
        protected override OperationResultFormatter Formatter
        {
            get { return VtqResultFormatter; }
        }
        #endregion

        #region Other Implementation Details
        //-------------------=== Private/Protected ===------------------

        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly")]
        protected bool Equals([NotNull] DAVtqResult other)
        {
            #region Contract

            ContractUtils.RequiresNotNull(other, "other");

            #endregion

            return (true
                && base.Equals(other)
                && Object.Equals(Vtq, other.Vtq)
                && true);
        }


        #region Anchor
        /// <summary>
        /// Reads XML element contents.
        /// </summary>
        /// <param name="reader"><see cref="XmlReader"/>.</param>
        #endregion
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void ReadXmlElement(XmlReader reader)
        {
            #region Contract

            NoContract.RequiresNotNull(reader, "reader");

            #endregion

            base.ReadXmlElement(reader);
            _vtq = reader.DeserializeIfPresent<DAVtq>("Vtq", XmlNs);
        }

        #region Anchor
        /// <summary>
        /// Writes XML element contents.
        /// </summary>
        /// <param name="writer"><see cref="XmlWriter"/>.</param>
        #endregion
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected override void WriteXmlElement(XmlWriter writer)
        {
            #region Contract

            NoContract.RequiresNotNull(writer, "writer");

            #endregion

            base.WriteXmlElement(writer);
            writer.SerializeIfNotNull("Vtq", XmlNs, Vtq);
        }

        [NotNull]
        private string XmlNs
        {
            get
            {
                #region Contract

                ContractUtils.EnsuresNotNullResult<string>();

                #endregion

                return (ContractUtils.ReplaceValueIfNull(XmlNsAttribute.ForAssemblyOf<DAVtqResult>(), string.Empty));
            }
        }

        [NotNull]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        private DAVtqResult DeepClone()
        {
            #region Contract

            ContractUtils.EnsuresNotNullResult<DAVtqResult>();

            #endregion

            return new DAVtqResult(this);
        }

        #endregion


        #region Contract Invariants

#if (CONTRACTS_FULL)
        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
#endif

        #endregion

    }
}
