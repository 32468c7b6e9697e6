/*
 * Declares the COM-visible contract for a named PubSub configuration object: a name plus a
 * dictionary of custom property values. Around those two properties it repeats the System.Object
 * members and adds a read-only DisplayString and a Clone method, so COM and scripting clients can
 * compare, print and copy the object. The JetBrains annotations set the nullability contract that
 * each implementing class has to keep.
 */
namespace BriviNex.EasyOpc.UA.PubSub.Configuration.ComTypes
{
#pragma warning disable 1591

    /// <include file='ComExtensionDocs.xml' path='doc/members/member[@name="_UAPubSubObjectElement"]/*' />
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("4614B76F-7224-424B-AA14-56E1B05F5464")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Dual)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    [System.CLSCompliant(false)]
    [System.ComponentModel.Description("Represents a PubSub object element in the PubSub configuration.")]
    public interface _UAPubSubObjectElement
    {
        /// <summary>
        /// The System.Object members are declared again because a COM interface does not pass on
        /// the managed base class members; without these lines COM clients could not call them
        /// through this interface.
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
        /// DispId 0 makes this the default member for automation clients, and the
        /// ImplementedThrough attribute ties its value to the object's ToString.
        /// </summary>
        [System.Runtime.InteropServices.DispId(0)]
        [BriviNex.BaseLib.Annotations.ImplementedThroughAttribute(typeof(object), nameof(object.ToString))]
        [JetBrains.Annotations.CanBeNull]
        string DisplayString { [System.ComponentModel.Description("The display string for the current object.")] get; }

        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// The setter accepts null but the getter is marked never to return null, so an
        /// implementing class has to turn a null assignment into some non-null name.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        string Name { [System.ComponentModel.Description("The name of the PubSub object.")] get; [JetBrains.Annotations.CanBeNull] set; }

        /// <summary>
        /// Marked non-null on read; assigning replaces the whole dictionary rather than merging
        /// into it.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        UAKeyValueDictionary CustomPropertyValueDictionary { [System.ComponentModel.Description("Specifies additional properties for the configured PubSub object.")] get; set; }
    }
#pragma warning restore 1591
}
