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
    /// Provides data for events holding object leaf read results with standard value, quality and timestamp
    /// leaf object properties, in the OPC Data Access (OPC-DA) server modeling framework.
    /// This version is appropriate for servers of .NET type <typeparamref name="T"/>.
    /// </summary>
    [TesterAttribute("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.34.395.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    [ComVisible(false)]
    public class DALeafReadEventArgs<T> : DALeafReadEventArgs
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DALeafReadEventArgs()
            : this(new DAVtq<T>(), 0)
        {
        }

        /// <summary>
        /// Constructor with specified arguments.
        /// </summary>
        /// <param name="vtq">The value, timestamp and quality of the leaf void object.</param>
        /// <param name="errorCode">The error code.</param>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DALeafReadEventArgs([NotNull] DAVtq<T> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // The base constructor receives vtq first, so a null value reaches the base class
            // before this check runs.
            ContractUtils.RequiresNotNull(vtq, "vtq");
        }

        /// <summary>
        /// The value, timestamp and quality of the leaf void object.
        /// </summary>
        [NotNull]
        [InvalidValue(null, typeof(ArgumentNullException))]
        public DAVtq<T> TypedVtq
        {
            get
            {
                ContractUtils.EnsuresNotNullResult<DAVtq<T>>();
                // CheckVtq only lets a DAVtq<T> reach Vtq, which makes this cast succeed.
                Contract.Assume(Vtq is DAVtq<T>);
                return (DAVtq<T>)Vtq;
            }
            set
            {
                ContractUtils.RequiresNotNull(value, "value");
                // Assigning Vtq goes through the base class, which is expected to apply CheckVtq,
                // so this class only ever holds a DAVtq<T>.
                Contract.Assume(Vtq is DAVtq<T>);
                Vtq = value;
            }
        }

        /// <summary>
        /// Checks the specified Vtq object for compatibility with this EventArgs class.
        /// </summary>
        /// <param name="vtq">The Vtq object to be tested for compatibility.</param>
        protected override void CheckVtq(DAVtq vtq)
        {
            base.CheckVtq(vtq);
            // This rejects any Vtq that is not a DAVtq<T>, for example a DAVtq<int> on a
            // DALeafReadEventArgs<string>, so TypedVtq's cast stays valid.
            if (!(vtq is DAVtq<T>))
                throw new ArgumentException(Resource1.DALeafReadEventArgs_CheckVtq_IncompatibleType, "vtq");
        }
    }
}
