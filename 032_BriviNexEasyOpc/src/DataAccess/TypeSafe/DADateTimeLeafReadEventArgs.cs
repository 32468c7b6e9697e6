/*
 * Read event arguments for a DateTime leaf: a DAVtq<DateTime> plus an error code. The
 * parameterless constructor starts from a new DAVtq<DateTime> and error code 0, which lets
 * DAServerLeaf create the object under its new() constraint and set Vtq and ErrorCode afterwards.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.TypeSafe
{
    /// <exclude />
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    public class DADateTimeLeafReadEventArgs : Generic.DALeafReadEventArgs<DateTime>
    {
        #region Constructors

        /// <summary>
        ///   A constructor.
        /// </summary>
        public DADateTimeLeafReadEventArgs()
            : this(new Generic.DAVtq<DateTime>(), 0)
        {
        }

        /// <summary>
        ///   A constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DADateTimeLeafReadEventArgs([NotNull] Generic.DAVtq<DateTime> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // The base constructor has already been handed vtq when this check runs.
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));
        }

        #endregion
    }
}
