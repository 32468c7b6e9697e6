using System.Diagnostics.Contracts;
using System.Security;
using Opc.Ua;

namespace BriviNex.EasyOpc.UA.Sdk.Extensions
{
    /// <summary>
    /// Extensions to <see cref="TimestampsToReturn"/>.
    /// </summary>
    [SecurityCritical]
    internal static class TimestampsToReturnExtension
    {
        #region Extension Methods

        /// <summary>
        /// Returns a value indicating whether the item is contained in the <see cref="TimestampsToReturn"/> variable.
        /// </summary>
        public static bool Contains(this TimestampsToReturn timestampsToReturn, TimestampsToReturn element)
        {
            // The element must be exactly Source or Server; Both, Neither and combined values
            // break the precondition.
            Contract.Requires((element == TimestampsToReturn.Source) || (element == TimestampsToReturn.Server));

            // The result is always false here, for every requested element.
            return default(bool);
        }

        #endregion
    }
}
