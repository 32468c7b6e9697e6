/*
 * Declares the COM-visible contract for the settings of one published variable: the node and
 * attribute to read, deadband type and value, index range, metadata property names, substitute
 * value and sampling interval hint. Objects of the UAPublishedVariableData type are the elements
 * of _UAPublishedVariableDataCollection, whose Collection attribute names that type. The object
 * members, DisplayString and Clone are declared again so that COM clients can reach them.
 */
namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
#pragma warning disable 1591

    /// <include file='ComExtensionDocs.xml' path='doc/members/member[@name="_UAPublishedVariableData"]/*' />
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("43B8EC27-B084-432B-8272-1F43314A8B09")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    [System.CLSCompliant(false)]
    [System.ComponentModel.Description("Represents the configuration information for one variable.")]
    public interface _UAPublishedVariableData
    {
        /// <summary>
        /// Listed again because a COM interface does not pass on System.Object members.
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
        /// DispId 0 makes this the automation default member, and its value comes from ToString.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), nameof(object.ToString))]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        /// <summary>
        /// The copy comes back as a non-null object for the caller to cast.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// Marked non-null when read; a set replaces the node Id.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        BriviNex.EasyOpc.UA.AddressSpace.UANodeId PublishedVariable { [System.ComponentModel.Description("The node Id of the published variable.")] get; set; }

        /// <summary>
        /// A UAAttributeId value rather than an object, so it cannot be null.
        /// </summary>
        UAAttributeId AttributeId { [System.ComponentModel.Description("Id of the attribute to publish.")] get; set; }

        UADeadbandType DeadbandType { [System.ComponentModel.Description("A value that defines the deadband type and behavior.")] get; set; }

        /// <summary>
        /// The declared range is 0 to double.MaxValue. For example, 2.5 is inside it, while -0.5
        /// falls below the lower limit, and the setter is annotated to throw
        /// ArgumentOutOfRangeException. Read this value together with DeadbandType.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ValueLimits(0.0, double.MaxValue)]
        double DeadbandValue { [System.ComponentModel.Description("The deadband value for the corresponding deadband type.")] get; [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentOutOfRangeException))] set; }

        /// <summary>
        /// The list and each of its items are marked non-null; assigning replaces the list.
        /// </summary>
        [JetBrains.Annotations.ItemNotNull]
        [JetBrains.Annotations.NotNull]
        UAIndexRangeList IndexRangeList { [System.ComponentModel.Description("Identifies a single element of an array, or a single range of indexes for arrays.")] get; set; }

        /// <summary>
        /// A set of qualified names, non-null, with no null members.
        /// </summary>
        [JetBrains.Annotations.ItemNotNull]
        [JetBrains.Annotations.NotNull]
        BriviNex.EasyOpc.UA.AddressSpace.UAQualifiedNameSet MetaDataPropertyNameSet { [System.ComponentModel.Description("Specifies an array of properties to be included in the field metadata created for this variable.")] get; set; }

        /// <summary>
        /// Typed object and marked as possibly null, so a null substitute is an accepted value.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        object SubstituteValue { [System.ComponentModel.Description("The value that is included in the dataset if the status code of the data value is Bad.")] get; set; }

        /// <summary>
        /// A method form for assigning the same substitute value as the SubstituteValue setter,
        /// with null also accepted.
        /// </summary>
        [System.ComponentModel.Description("Sets the value that is included in the dataset if the status code of the data value is Bad.")]
        void SetSubstituteValue([JetBrains.Annotations.CanBeNull] object substituteValue);

        /// <summary>
        /// Unlike DeadbandValue, no ValueLimits attribute is declared here, so this interface
        /// states no range for the hint.
        /// </summary>
        double SamplingIntervalHint { [System.ComponentModel.Description("A recommended rate of acquiring new values for change or deadband evaluation.")] get; set; }
    }
#pragma warning restore 1591
}
