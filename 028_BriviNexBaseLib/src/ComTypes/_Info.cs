using System.Runtime.InteropServices;

namespace BriviNex.BaseLib.ComTypes
{
    /// <summary>
    /// Info COM interface.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This is abstract interface, which is inherited by all other similar interfaces,
    /// in order for them to have the same behavior.
    /// </para>
    /// </remarks>
    [System.CLSCompliant(false)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [ComVisible(true)]
    [System.Diagnostics.Contracts.ContractClass(typeof(InfoContract))]
    [System.ComponentModel.Description("An object that holds information.")]
    [Guid("B9103DFD-BACE-4392-AFB0-FF2BFC9C7AB7")]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    [System.Diagnostics.CodeAnalysis.SuppressMessage(
        "BriviNex.VSI", "CX5202:DescriptionTextMeetsStandard", MessageId="CheckSpelling_Info")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId="I")]
    public interface _Info
    {
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId="GetType")]
        System.Type GetType();

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        [JetBrains.Annotations.NotNull]
        object Clone();
    }
}
