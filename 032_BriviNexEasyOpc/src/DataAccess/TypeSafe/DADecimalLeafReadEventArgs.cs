/*
 * Read event arguments for a decimal leaf, made of a DAVtq<decimal> and an error code. Its
 * parameterless constructor, from a new DAVtq<decimal> and error code 0, satisfies the new()
 * constraint under which DAServerLeaf builds the object and then assigns Vtq and ErrorCode.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.DataAccess.TypeSafe
{
    /// <exclude />
    [ComVisible(false)]
    [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly")]
    [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly")]
    public class DADecimalLeafReadEventArgs : Generic.DALeafReadEventArgs<decimal>
    {
        #region Constructors

        /// <summary>
        ///   A constructor.
        /// </summary>
        public DADecimalLeafReadEventArgs()
            : this(new Generic.DAVtq<decimal>(), 0)
        {
        }

        /// <summary>
        ///   A constructor.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public DADecimalLeafReadEventArgs([NotNull] Generic.DAVtq<decimal> vtq, int errorCode)
            : base(vtq, errorCode)
        {
            // Runs after base(vtq, errorCode), so a null vtq reaches the base constructor first.
            ContractUtils.RequiresNotNull(vtq, nameof(vtq));
        }

        #endregion
    }
}
