using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.Aliasing.ComTypes
{
    #region _AliasInfo

    /// <summary>
    /// Contains information about an alias.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains information about an alias.")] // OK
    [Guid("FBD94054-2E09-4070-AE72-167F674B2245")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_AliasMetadata))]
    [InterfaceKind(ComInterfaceKind.Object)]
    public interface _AliasInfo
    {
        /// <summary>
        /// The System.Object members are listed explicitly so they appear in the COM vtable of this
        /// interface.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Equals must stay consistent with GetHashCode if instances are used as dictionary keys.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// GetType may yield null across COM even though it never does in .NET, so COM callers must
        /// handle null.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// DispId 0 marks the default property for late-bound callers, and it is implemented
        /// through ToString, so both return the same text.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(ToString))]
        [ThrowsNothing]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Clone returns object rather than _AliasInfo so the member fits COM's late-bound
        /// signature; callers must cast the result.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// Gets the name of the category in which the alias is grouped.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        string Category { [Description("The name of the category in which the alias is grouped.")] get; }

        /// <summary>
        /// Gets the description for this alias.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        string Description { [Description("Specifies a description for the alias.")] get; }

        /// <summary>
        /// Gets the display name for this alias.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        string DisplayName { [Description("Specifies the display name for an alias.")] get; }

        /// <summary>
        /// Gets the namespace of the alias.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        string AliasNamespace { [Description("Gets the namespace of the alias.")] get; }

        /// <summary>
        /// Gets the type of the alias.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        Type AliasType { [Description("Gets the type of the alias.")] get; }

        /// <summary>
        /// Gets the fully qualified name of the alias, including its namespace.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        string FullName { [Description("Gets the fully qualified name of the alias, including its namespace.")] get; }

        /// <summary>
        /// Gets the name of the alias.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        string Name { [Description("Gets the name of the alias.")] get; }
    }

    #endregion

    #region _AliasMetadata

    /// <summary>
    /// Contains metadata describing an alias.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains metadata describing an alias.")] // OK
    [Guid("1E4368E9-3ED5-4D6F-B3CE-19F236D50388")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(BaseLib.ComTypes._Info))]
    public interface _AliasMetadata
    {
        /// <summary>
        /// This interface repeats the object members and metadata properties of _AliasInfo without
        /// the alias identity members, so the two must be changed together.
        /// </summary>
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Equals should compare the metadata values, since repositories accept metadata objects
        /// passed in by value.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        /// <summary>
        /// COM callers must allow for a null Type being returned.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// DisplayString takes DispId 0 and delegates to ToString, giving scripting clients a
        /// default value.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(ToString))]
        [ThrowsNothing]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// The returned clone is typed as object for COM and must be cast back by the caller.
        /// </summary>
        [NotNull]
        [Description("Creates a new object that is a copy of the current instance.")]
        object Clone();

        /// <summary>
        /// Gets the name of the category in which the alias is grouped.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        string Category { [Description("The name of the category in which the alias is grouped.")] get; }

        /// <summary>
        /// Gets the description for this alias.
        /// </summary>
        /// <returns>
        /// The description.
        /// </returns>
        [NotNull]
        [ThrowsNothing]
        string Description { [Description("Specifies a description for the alias.")] get; }

        /// <summary>
        /// Gets the display name for this alias.
        /// </summary>
        [NotNull]
        [ThrowsNothing]
        string DisplayName { [Description("Specifies the display name for an alias.")] get; }
    }

    #endregion
}
