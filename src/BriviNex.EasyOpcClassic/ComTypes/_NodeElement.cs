/*
 * Declares the COM-visible interface for what is known about one OPC node found by browsing: its
 * short Name, its BrowsePath, whether it has children and whether it is the root. Members of
 * System.Object and of the copyable info interface are repeated directly, and their order defines
 * the IUnknown vtable layout seen by COM clients.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Navigation;
using Object = System.Object;
using String = System.String;
using Type = System.Type;

namespace BriviNex.EasyOpc.ComTypes
{
    /// <summary>
    /// Contains information gathered about an OPC node.
    /// </summary>
    [PublicAPI]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains information gathered about an OPC node.")]
    [Guid("82A76A06-81CF-4482-AD47-E091B950FAFF")]
    [InterfaceKind(ComInterfaceKind.Class)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Info))]
    public interface _NodeElement
    {
        #region Selected members of System.Object
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new String ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        new Boolean Equals([CanBeNull] Object obj);

        [Description("Returns a hash code for the current object.")]
        new Int32 GetHashCode();

        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [ThrowsNothing]
        new Type GetType();
        #endregion

        #region Informative members inherited from System.Object

        /// <summary>
        /// DispId 0 makes DisplayString the element's default member for COM clients.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(Object), nameof(ToString))]
        [CanBeNull]
        String DisplayString { [Description("The display string for the current object.")] get; }
        #endregion

        #region Selected members of BriviNex.BaseLib.ComTypes._Info
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        Object Clone();
        #endregion

        #region Selected members of BriviNex.EasyOpc.ComTypes._NodeElement
        /// <summary>
        /// BrowsePath is CanBeNull, so an element may carry no browse path at all.
        /// </summary>
        [CanBeNull]
        BrowsePath BrowsePath { [Description("Specifies the browse path for the OPC node.")] get; set; }

        /// <summary>
        /// HasChildren is settable and, per its description, tells a client whether browsing this
        /// element again is worthwhile, so a false value lets the client skip that call.
        /// </summary>
        Boolean HasChildren { [Description("The element has children and can be used for a subsequent browse.")] get; set; }

        Boolean IsRoot { [Description("Determines whether this element describes a root of the address space.")] get; }

        /// <summary>
        /// The annotations allow null to be assigned to Name while promising that reads return a
        /// non-null string.
        /// </summary>
        [NotNull]
        String Name { [Description("Short user friendly portion of the namespace pointing to the element.")] get; [CanBeNull] set; }
        #endregion
    }
}
