using System;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Generic
{
    /// <summary>
    /// Provides data for events originated by object leaf writes with standard value, quality and timestamp
    /// leaf object properties, in the OPC Data Access (OPC-DA) server modeling framework.
    /// This version is appropriate for servers of .NET type <typeparamref name="T"/>.
    /// </summary>
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.34.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public class DALeafWriteEventArgs<T> : DALeafWriteEventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DALeafWriteEventArgs()
            : this(default(T), 0)
        {
        }

        /// <summary>
        /// Constructor with specified arguments.
        /// </summary>
        /// <param name="vtq">The value, timestamp and quality of the leaf void object.</param>
        /// <param name="timestampPresent">Indicates whether timestamp is present.</param>
        /// <param name="qualityPresent">Indicates whether quality is present.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DALeafWriteEventArgs(
            [NotNull] DAVtq<T> vtq,
            bool timestampPresent,
            bool qualityPresent,
            int errorCode)
            : base(vtq, timestampPresent, qualityPresent, errorCode)
        {
            // The base constructor receives vtq before this check runs.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// Constructor with specified arguments.
        /// </summary>
        /// <param name="value">The value of the leaf object.</param>
        /// <param name="errorCode">The error code.</param>
        public DALeafWriteEventArgs([CanBeNull] T value, int errorCode)
            : this(new DAVtq<T>(value), false, false, errorCode)
        {
        }

        /// <summary>
        /// The value, timestamp and quality of the leaf void object.
        /// </summary>
        [NotNull]
        public DAVtq<T> TypedVtq
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq<T>>();
                // Every constructor sends a DAVtq<T>, and CheckVtq rejects any other type, so this
                // cast succeeds.
                Contract.Assume(Vtq is DAVtq<T>);
                return (DAVtq<T>)Vtq;
            }
        }

        /// <summary>
        /// Checks the specified Vtq object for compatibility with this EventArgs class.
        /// </summary>
        /// <param name="vtq">The Vtq object to be tested for compatibility.</param>
        protected override void CheckVtq(DAVtq vtq)
        {
            base.CheckVtq(vtq);
            // Rejects any Vtq that is not a DAVtq<T>; for example, the value-only constructor
            // builds a DAVtq<T> with no timestamp or quality flags, and that passes this check.
            if (!(vtq is DAVtq<T>))
                throw new ArgumentException(Resource1.DALeafWriteEventArgs_CheckVtq_IncompatibleType, "vtq");
        }
    }
}
