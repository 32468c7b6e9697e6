/*
 * Declares the COM-visible contract for the source of a published dataset, the part that decides
 * where a dataset's values come from. It holds no data of its own. Apart from the object members,
 * DisplayString and Clone, it offers two conversion methods that present the element as a
 * data-items element or as an events element. _UAPublishedDataItemsElement and
 * _UAPublishedEventsElement both name this interface in MembersFrom, and _UAPublishedDataSetData
 * holds its source through it.
 */
namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
#pragma warning disable 1591

    /// <include file='ComExtensionDocs.xml' path='doc/members/member[@name="_UAPublishedDataSetSourceElement"]/*' />
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("510A31A6-100E-4929-B870-DF7DB35BA13C")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    [System.CLSCompliant(false)]
    [System.ComponentModel.Description("Represents a published dataset source element in the PubSub configuration.")]
    public interface _UAPublishedDataSetSourceElement
    {
        /// <summary>
        /// Listed again because COM interfaces do not pass on System.Object members.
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
        /// DispId 0 makes this the default member for automation clients, and it is backed by
        /// ToString.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), nameof(object.ToString))]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// Returns a non-null object that callers cast back to the interface they need.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// May return null, so a caller working with a source of unknown kind checks each
        /// conversion result before using it.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("The current OPC UA published dataset source element expressed as published data items element.")]
        UAPublishedDataItemsElement AsPublishedDataItemsElement();

        /// <summary>
        /// The events counterpart of AsPublishedDataItemsElement, with the same rule that the
        /// result may be null.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("The current OPC UA published dataset source element expressed as \"published events\" element.")]
        UAPublishedEventsElement AsPublishedEventsElement();
    }
#pragma warning restore 1591
}
