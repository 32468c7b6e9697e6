/*
 * Declares a COM-visible, IUnknown-based interface through which COM clients look up an alias by
 * name and receive a ValueResult, marked as an object interface with a MembersFrom mark naming
 * IAliasProvider.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.OperationModel;

namespace BriviNex.BaseLib.Aliasing.ComTypes
{
    #region _AliasProvider

    /// <summary>
    /// Provides values of aliases, and notifications about alias changes.
    /// </summary>
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Provides values of aliases, and notifications about alias changes.")] // OK
    [Guid("F4FD2890-2D36-4C35-8E10-0A5D64365D76")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(IAliasProvider))]
    public interface _AliasProvider
    {
        /// <summary>
        /// Any implementing class satisfies this member through the GetType it inherits from
        /// System.Object, so implementers need not write it.
        /// </summary>
        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        /// <summary>
        /// DispId 0 makes this the default member for late-bound COM callers; ImplementedThrough
        /// names Object.ToString as its source.
        /// </summary>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(ToString))]
        [ThrowsNothing]
        string DisplayString { [Description("The display string for the current object.")] get; }

        /// <summary>
        /// Finds an alias specified by its name.
        /// </summary>
        [CanBeNull]
        [Description("Finds an alias specified by its name.")] // OK
        [Throws(typeof(ArgumentException))]
        ValueResult FindAlias([CanBeNull] string aliasName);
    }

    #endregion
}
