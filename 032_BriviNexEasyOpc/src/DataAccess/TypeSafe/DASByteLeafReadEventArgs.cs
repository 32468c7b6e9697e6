/*
 * Read event arguments for an sbyte leaf, holding a DAVtq<sbyte> and an error code, marked
 * CLSCompliant(false) because sbyte is not a CLS-compliant type. The parameterless constructor
 * starts from a new DAVtq<sbyte> and error code 0, which the new() constraint of DAServerLeaf
 * requires.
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
    [CLSCompliant(false)]
    public class DASByteLeafReadEventArgs : Generic.DALeafReadEventArgs<sbyte>
    {
        #region Constructors

        /// <summary>
        ///   A constructor.
        /// </summary>
        public DASByteLeafReadEventArgs()
            : this(new Generic.DAVtq<sbyte>(), 0)
        {
        }

        /// <summary>
        ///   A constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DASByteLeafReadEventArgs([NotNull] Generic.DAVtq<sbyte> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // Runs after base(vtq, errorCode), so a null vtq reaches the base constructor first.
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));
        }

        #endregion
    }
}
