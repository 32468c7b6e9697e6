#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <include file='ComExtensionDocs.xml' path='doc/members/member[@name="_UAReaderGroupMessageParameters"]/*' />
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("762B8220-DACB-46F2-A4E1-3C1F6BB95C19")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [System.CLSCompliant(false)]
    [System.ComponentModel.Description("An abstract base type for message mapping specific reader group parameters.")]
    public interface _UAReaderGroupMessageParameters
    {
        /// <summary>
        /// Repeated from System.Object because COM interfaces do not pass those members on.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Returns a string that represents the current object.")]
        string ToString();

        [System.ComponentModel.Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);

        [System.ComponentModel.Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [System.ComponentModel.Description("Gets the Type of the current instance.")]
        System.Type GetType();

        /// <summary>
        /// DispId 0 makes this the automation default member, and its value is tied to ToString.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), nameof(object.ToString))]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// The copy is typed object and marked non-null.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// The getter is annotated as never throwing and never returning null. The setter accepts
        /// null but is annotated to throw ArgumentException, so assigning a name can fail while
        /// reading it cannot.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string StandardName { [System.ComponentModel.Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")][BriviNex.BaseLib.Annotations.ThrowsNothing] get; [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentException))][JetBrains.Annotations.CanBeNull] set; }
    }
#pragma warning restore 1591
}
