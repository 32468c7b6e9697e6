using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics.Contracts;
using OpcWizardServerLib;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess
{
    // ReSharper disable BitwiseOperatorOnEnumWithoutFlags

    /// <summary>
    /// Back-end side of a DA leaf.
    /// This class contains the back-end implementation that communicates with the OPC server
    /// and exposes properties, methods and events in the form required by the front-end.
    /// </summary>
    /// 
    /// <remarks>
    /// <para>
    /// <strong>Important usage note</strong>:
    /// Do not use this class directly in client code.
    /// There should be no need for it, the class is used mainly by the front-end.
    /// </para>
    /// </remarks>
    /// 
    /// <seealso cref="OWBranchBackEnd"/>
    ///
    /// <threadsafety static="true" instance="false"/>

    internal sealed class OWLeafBackEnd : IDALeafBackEnd
    {
        /// <summary>
        /// This field may be null after Dispose. Reads should go through OWLeaf, whose contract
        /// promises non-null.
        /// </summary>
        [CanBeNull]
        private IOWLeaf _owLeaf;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="owLeaf">
        /// The underlying OWLeaf object
        /// the newly created object should use.
        /// </param>
        /// 
        /// <exception cref="ArgumentNullException">
        /// <para><paramref name="owLeaf"/> is <see langword="null"/>.</para>
        /// </exception>
        public OWLeafBackEnd([NotNull] IOWLeaf owLeaf)
        {
            // A null leaf is rejected, so each leaf back-end must wrap an existing COM leaf.
            ContractUtils.RequiresNotNull(owLeaf, "owLeaf");
        }

        #region // IDALeafBackEnd
        /// <summary>Unlinks the <see cref="OpcWizardServerLib.IOWLeaf" /> object that is encapsulated by this object
        /// from this object.</summary>
        public void Dispose()
        {
            // Dispose only drops the reference, so later access through OWLeaf rests on a contract
            // that no longer holds.
            _owLeaf = null;
        }

        // --- Properties ---

        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        public DAAccessRight AccessRights
        {
            // The COM leaf stores access rights as a plain number, and this line converts it to
            // DAAccessRight on the way out.
            get { return (DAAccessRight)OWLeaf.AccessRights; }
            // The InvalidValue attribute records null as invalid, with ArgumentNullException. The
            // value's InternalValue is stored as a uint on the COM leaf.
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
            set { OWLeaf.AccessRights = (uint)value.InternalValue; }
        }

        // ReSharper disable ConditionIsAlwaysTrueOrFalse
        // ReSharper disable HeuristicUnreachableCode
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires", MessageId = "0#")]
        [InvalidValue(null, typeof(ArgumentNullException))]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5101:ReturnValueNotNullEnsures")]
        public VarType CanonicalDataType
        {
            // The COM leaf keeps the data type as a number, and this line converts it to VarType
            // when read.
            get { return (VarType)OWLeaf.CanonicalDataType; }
            // The data type is narrowed to ushort for the COM leaf. The attribute records null as
            // invalid, with ArgumentNullException.
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
            set { OWLeaf.CanonicalDataType = (ushort)value.InternalValue; }
        }
        // ReSharper restore HeuristicUnreachableCode
        // ReSharper restore ConditionIsAlwaysTrueOrFalse
        #endregion // IDALeafBackEnd

        #region // Events
        [field: NonSerialized]
        public event EventHandler<DALeafReadEventArgs> Read;
        /// <summary>
        /// Marked NonSerialized, like Read, so that subscribers are never serialized together with
        /// this object.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<DALeafWriteEventArgs> Write;
        #endregion // Events


        #region // Non-public members
        #region // Non-public properties
        /// <summary>
        /// The contract promises a non-null leaf to the properties that read through it.
        /// </summary>
        [NotNull]
        private IOWLeaf OWLeaf
        {
            // The getter carries the non-null postcondition that AccessRights and
            // CanonicalDataType rely on.
            get {
                // This postcondition must precede the return for the contract tools to read it as
                // such.
                ContractUtils.EnsuresNotNullResult<IOWLeaf>();
                return null; }
            // Null is rejected with ArgumentNullException, so the property can never be set to a
            // missing leaf.
            set { ContractUtils.RequiresNotNull(value, "value"); }
        }
        #endregion // Non-public properties

        #region // Methods
        // ReSharper disable UnusedParameter.Local
        private void OnOWLeafWrite([CanBeNull] object varValue,
            bool boolTimestampPresent, DateTime dateTimestamp, bool boolQualityPresent, ushort wQuality,
            ref uint pdwError)
        {
            // The timestamp is checked by DAUtilities.ValidateTime before anything else. The check
            // applies to dateTimestamp whatever the value of boolTimestampPresent.
            DAUtilities.ValidateTime(dateTimestamp, "dateTimestamp");
        }
        // ReSharper restore UnusedParameter.Local

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        private void RaiseRead([NotNull] DALeafReadEventArgs e)
        {
            // Null event arguments are rejected, so handlers of Read always receive an object.
            ContractUtils.RequiresNotNull(e, "e");
        }

        /// <summary>
        /// The suppression keeps this as a private raise method rather than an event. The public
        /// Write event is what subscribers attach to.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1030:UseEventsWhereAppropriate")]
        private void RaiseWrite([NotNull] DALeafWriteEventArgs e)
        {
            // Null event arguments are rejected, so handlers of Write always receive an object.
            ContractUtils.RequiresNotNull(e, "e");
        }

        #endregion // Methods
        #endregion // Non-public members
    }
}
