using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Widgets;

namespace BriviNex.EasyOpc.DataAccess
{
    // ReSharper disable CodeAnalysisDataflow

    /// <summary>
    /// Event data for the <see cref="EasyDAClient.WriteReceived"/> event.
    /// </summary>
    [ComVisible(false)]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.315.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class DALeafWriteEventArgs : ProcessedEventArgs
    {
        /// <summary>
        /// Zero is the default until a caller assigns an error code; the setter stores any int
        /// without checking its range.
        /// </summary>
        private int _errorCode;

        /// <summary>
        /// Gets or sets the <b>OPC</b> error code of the operation.
        /// </summary>
        /// <returns>
        /// <b>OPC</b> error code of the operation.
        /// </returns>
        public int ErrorCode
        {
            get
            {
                var result = this._errorCode;
                return result;
            }
            set
            {
                this._errorCode = value;
                __n0b645b34a53a190514324bd4();
            }
        }

        /// <summary>
        /// This is stored separately from the Vtq. The setter does not compare it with the quality
        /// the Vtq holds.
        /// </summary>
        private bool _qualityPresent;

        /// <summary>
        /// Gets or sets whether the quality part of the structure is present.
        /// </summary>
        /// <returns>
        /// Whether the quality part of the structure is present.
        /// </returns>
        /// <seealso cref="DAVtq"/>
        public bool QualityPresent
        {
            get
            {
                var result = this._qualityPresent;
                return result;
            }
            set
            {
                this._qualityPresent = value;
                __n0b645b34a53a190514324bd4();
            }
        }

        /// <summary>
        /// This is stored separately from the Vtq. The setter does not compare it with the time
        /// stamp the Vtq holds.
        /// </summary>
        private bool _timestampPresent;

        /// <summary>
        /// Gets or sets whether the time stamp part of the structure is present.
        /// </summary>
        /// <returns>
        /// Whether the time stamp part of the structure is present.
        /// </returns>
        /// <seealso cref="DAVtq"/>
        public bool TimestampPresent
        {
            get
            {
                var result = this._timestampPresent;
                return result;
            }
            set
            {
                this._timestampPresent = value;
                __n0b645b34a53a190514324bd4();
            }
        }

        [NotNull]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DAVtq _vtq;

        /// <summary>
        /// Gets or sets the value, time stamp and quality of the operation.
        /// </summary>
        /// <returns>
        /// The value, time stamp and quality of the operation.
        /// </returns>
        [InvalidValue(null, typeof(ArgumentNullException))]
        [NotNull]
        public DAVtq Vtq
        {
            get
            {
                Contract.Ensures(Contract.Result<DAVtq>() != null);
                var result = this._vtq;
                return result;
            }
            // The invariant is suspended around CheckVtq and the store so that an override of
            // CheckVtq cannot trip the non-null check before the new value is in place. The
            // earlier suspension state is restored rather than cleared, so nested suspensions stay
            // intact.
            set
            {
                Contract.Requires<ArgumentNullException>(value != null);
                var oldState = this._invariantSuspended;
                this._invariantSuspended = true;
                CheckVtq(value);
                this._vtq = value;
                this._invariantSuspended = oldState;
                __n0b645b34a53a190514324bd4();
            }
        }

        /// <summary>
        /// This is an extension point for derived classes to reject a Vtq before it is stored. The
        /// base only repeats the null requirement.
        /// </summary>
        protected virtual void CheckVtq([NotNull] DAVtq vtq)
        {
            Contract.Requires<ArgumentNullException>(vtq != null);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        protected bool _invariantSuspended;

        #region Object Invariant

        [ContractInvariantMethod]
        protected override void __n0b645b34a53a190514324bd4()
        {
            // The flag blocks re-entry: while the invariant is being checked, any nested invariant
            // call returns at once. The finally clears the flag even when the check throws.
            if (!this._invariantSuspended)
            {
                this._invariantSuspended = true;
                try
                {
                    Contract.Invariant(
                        this._vtq != null);
                }
                finally
                {
                    this._invariantSuspended = false;
                }
            }
        }

        #endregion
    }
}
