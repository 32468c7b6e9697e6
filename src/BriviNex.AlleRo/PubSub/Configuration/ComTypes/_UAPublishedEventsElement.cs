#pragma warning disable 1591

namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
    /// <include file='ComExtensionDocs.xml' path='doc/members/member[@name="_UAPublishedEventsElement"]/*' />
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("8E0FC48E-841B-4C19-9D08-DD6718CC628A")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(_UAPublishedDataSetSourceElement))]
    [System.CLSCompliant(false)]
    [System.ComponentModel.Description("Represents a published events element in the PubSub configuration.")]
    public interface _UAPublishedEventsElement
    {
        /// <summary>
        /// Declared again so that COM clients can call the System.Object members through this
        /// interface.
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
        /// Default automation member, backed by ToString.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), nameof(object.ToString))]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// The returned copy is typed object and is never null by contract.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// Both conversions may return null, so check the result before use.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("The current OPC UA published dataset source element expressed as published data items element.")]
        UAPublishedDataItemsElement AsPublishedDataItemsElement();

        [JetBrains.Annotations.CanBeNull]
        [System.ComponentModel.Description("The current OPC UA published dataset source element expressed as \"published events\" element.")]
        UAPublishedEventsElement AsPublishedEventsElement();

        /// <summary>
        /// Marked non-null on read; assigning replaces the notifier descriptor.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        UANodeDescriptor EventNotifier { [System.ComponentModel.Description("Defines the node Id of the object in the event notifier tree of the OPC UA server from which events are collected.")] get; set; }

        /// <summary>
        /// Marked as possibly null, so a null value is allowed here and readers have to handle it.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        BriviNex.EasyOpc.UA.Filtering.UAContentFilterElement ContentFilter {
            [System.ComponentModel.Description("Defines the filter applied to the events.")] get; set;
        }

        /// <summary>
        /// The collection and its items are marked non-null; a set replaces the whole selection.
        /// </summary>
        [JetBrains.Annotations.ItemNotNull]
        [JetBrains.Annotations.NotNull]
        BriviNex.EasyOpc.UA.Filtering.UASimpleAttributeOperandCollection SelectedFields { [System.ComponentModel.Description(@"Defines the selection of event fields contained in the dataset generated for an event and sent through the dataset writer.")] get; set; }
    }
#pragma warning restore 1591
}
