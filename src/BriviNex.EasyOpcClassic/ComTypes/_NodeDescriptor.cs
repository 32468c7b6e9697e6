/*
 * Declares the COM-visible interface for a descriptor that identifies a node in an OPC address
 * space. A node can be identified by a node ID, by a browse path from a starting node, or, with
 * OPC XML, by a node path. Besides the repeated System.Object, aliasing and copying members, it
 * offers read-only views (ArgumentString, HasBrowsePath, HasNodeId, IsNull, IsRoot) and Match for
 * comparing descriptors. Member order defines the IUnknown vtable layout.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using BriviNex.BaseLib.Aliasing.ComTypes;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Navigation;
using JetBrains.Annotations;
using Object = System.Object;
using String = System.String;
using Type = System.Type;

namespace BriviNex.EasyOpc.ComTypes
{
    /// <summary>
    /// Contains information necessary to identify a node in OPC address space.
    /// </summary>
    [PublicAPI]
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains information necessary to identify a node in OPC address space.")]
    [Guid("275C63F2-402F-4723-B232-5845517DD66A")]
    [InterfaceKind(ComInterfaceKind.Class)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Aliasable))]
    [MembersFrom(typeof(_Info))]
    public interface _NodeDescriptor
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
        /// DispId 0 makes DisplayString the default member that COM clients read as the object's
        /// value.
        /// </summary>
        [DispId(0)]
        [ImplementedThrough(typeof(Object), nameof(ToString))]
        [CanBeNull]
        String DisplayString { [Description("The display string for the current object.")] get; }
        #endregion

        #region Selected members of BriviNex.BaseLib.Aliasing.ComTypes._Aliasable
        /// <summary>
        /// AliasName is NotNull on read but its setter accepts null; per its description, only a
        /// non-empty name sets an alias.
        /// </summary>
        [NotNull]
        String AliasName { [Description("When non-empty, specifies the name of the alias that will be used in place of this object.")] get; [CanBeNull] set; }

        Boolean IsAliased { [Description("Determines whether this object is aliased.")] get; }
        #endregion

        #region Selected members of BriviNex.BaseLib.ComTypes._Info
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        Object Clone();
        #endregion

        #region Selected members of BriviNex.EasyOpc.ComTypes._NodeDescriptor
        /// <summary>
        /// ArgumentString renders the descriptor as semicolon-separated pairs of the form
        /// key1=value1;key2=value2; this interface does not define which keys appear.
        /// </summary>
        [NotNull]
        String ArgumentString { [Description("The node descriptor in form of an argument string, i.e. a key=value pairs separated by semicolons.")] get; }

        [CanBeNull]
        BrowsePath BrowsePath { [Description("Specifies the browse path for the OPC node.")] get; set; }

        /// <summary>
        /// The starting node is itself a NodeDescriptor, so a descriptor can nest another that may
        /// carry its own browse path.
        /// </summary>
        [CanBeNull]
        NodeDescriptor BrowsePathStartingNodeDescriptor { [Description("The starting node descriptor of the browse path.")] get; set; }

        /// <summary>
        /// HasBrowsePath and HasNodeId are read-only tests; per IsNull's description, a descriptor
        /// with neither of them is null.
        /// </summary>
        Boolean HasBrowsePath { [Description("Determines whether there is a non-null browse path in the descriptor.")] get; }

        Boolean HasNodeId { [Description("Determines whether there is a non-null node ID in the descriptor.")] get; }

        Boolean IsNull { [Description("Determines whether the node descriptor is null, i.e. specifies neither node ID nor a browse path.")] get; }

        Boolean IsRoot { [Description("Determines whether this object describes a root of the address space.")] get; }

        /// <summary>
        /// NodeId separates two cases: an empty string denotes the root and null means unknown, so
        /// a root check must not treat null as empty. NodeId has no setter in this interface.
        /// </summary>
        [CanBeNull]
        String NodeId { [Description("Contains node identifier (empty string for the root, null reference if unknown).")] get; }

        /// <summary>
        /// NodePath follows the same empty-means-root, null-means-unknown rule as NodeId, but
        /// unlike NodeId it can also be set here.
        /// </summary>
        [CanBeNull]
        String NodePath { [Description("Contains node path (empty string for the root, null reference if unknown). Only used with OPC XML.")] get; set; }


        /// <summary>
        /// Match takes an untyped Object that is declared NotNull, and it is a member separate from
        /// Equals above.
        /// </summary>
        [Description("Determines whether the node descriptor matches another node descriptor.")]
        Boolean Match([NotNull] Object other);
        #endregion
    }
}
