/*
 * Declares the COM-visible contract for a dataset source made from a list of variables. The two
 * conversion methods repeat the shape of _UAPublishedDataSetSourceElement, which is named in
 * MembersFrom, so a client sees the same As... methods whether it holds this interface or the
 * source interface. PublishedVariables adds the variable list. The object members, DisplayString
 * and Clone follow the same pattern as the other interfaces in this namespace.
 */
namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
#pragma warning disable 1591

    /// <include file='ComExtensionDocs.xml' path='doc/members/member[@name="_UAPublishedDataItemsElement"]/*' />
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("1D65B0A6-261F-4DA2-9878-8CFB173FDE6B")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_UAPublishedDataSetSourceElement))]
    [System.CLSCompliant(false)]
    [System.ComponentModel.Description("Represents published data items element in the PubSub configuration.")]
    public interface _UAPublishedDataItemsElement
    {
        /// <summary>
        /// Repeated from System.Object so that COM clients can reach it through this interface.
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
        /// Default member for automation clients (DispId 0), with its value taken from ToString.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), nameof(object.ToString))]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// Marked non-null and typed object, so a caller casts the copy back to the interface it
        /// needs.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// Both conversions are marked as possibly returning null, so callers check the result
        /// before using it rather than assume this element converts to either kind.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("The current OPC UA published dataset source element expressed as published data items element.")]
        UAPublishedDataItemsElement AsPublishedDataItemsElement();

        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("The current OPC UA published dataset source element expressed as \"published events\" element.")]
        UAPublishedEventsElement AsPublishedEventsElement();

        /// <summary>
        /// There is no setter, so callers change the variables by editing the returned collection
        /// in place. The collection itself and each of its items are marked non-null.
        /// </summary>
        [JetBrains.Annotations.ItemNotNull]
        [JetBrains.Annotations.NotNull]
        UAPublishedVariableDataCollection PublishedVariables { [System.ComponentModel.Description("Defines the content of a dataset created from variable values and therefore the content of the dataset message sent by a dataset writer.")] get; }
    }
#pragma warning restore 1591
}
