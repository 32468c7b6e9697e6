namespace BriviNex.EasyOpc.UA.AddressSpace
{
    #region Used namespaces

    using System.Diagnostics.CodeAnalysis;

    using JetBrains.Annotations;

    using BriviNex.BaseLib;
    using BriviNex.BaseLib.Collections.Generic.Extensions;
    using BriviNex.BaseLib.Diagnostics.Contracts;
    using BriviNex.BaseLib.Testing;
    using BriviNex.BaseLib.Xml;

    using BriviNex.EasyOpc.UA;
    using BriviNex.EasyOpc.UA.AddressSpace.Extensions;
    using BriviNex.EasyOpc.UA.Parsing;

    #endregion

    /// <content>
    /// A part of the <see cref="UABrowsePath"/> class contains code for value comparisons.
    /// </content>
    public partial class UABrowsePath
    {
        /// <summary>
        /// Determines whether the specified <see cref="UABrowsePath"/> is equal to this instance.
        /// </summary>
        /// <param name="other">
        /// The <see cref="UABrowsePath"/> to compare with the current <see cref="UABrowsePath"/>.
        /// </param>
        /// <returns>
        /// <b>True</b> if the specified <see cref="UABrowsePath"/> is equal to the current
        /// <see cref="UABrowsePath"/>; otherwise, <b>false</b>.
        /// </returns>
        [Pure]
        [System.Diagnostics.Contracts.Pure]
        [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
        protected bool Equals([NotNull] UABrowsePath other)
        {
            ContractUtils.RequiresNotNull(other, "other");

            // Contract only; the hash code combines StartingNodeId and Elements, so whichever
            // fields this method compares must match those used there.
            return default(bool);
        }
    }
}
