/*
 * Interface through which COM and .NET clients read and write an integer handle, an optional state
 * object and a display string for an operation. The object members are declared again with new so
 * that they can be called through this interface, and a public ToString, Equals, GetHashCode or
 * GetType on the implementing class fills them. The Guid fixes the interface identity for COM, so
 * changing it detaches clients built against the current one.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.BaseLib.OperationModel
{
    #region Interface _HandleArguments

    [ComVisible(true)]
    [Description("Holds an integer handle as an argument to some operation.")]
    [Guid("AB3E2956-96E8-402F-9042-1612269C93C4")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(_OperationArguments))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _HandleArguments
    {
        #region Interface: _OperationArguments
        #endregion Interface: _OperationArguments

        #region Common COM members

        #region ToString

        /// <summary>
        /// May return null, so callers must check before using the text.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [CanBeNull]
        new string ToString();

        #endregion

        #region Equals

        /// <summary>
        /// Implementations must accept a null obj, since the parameter is marked CanBeNull.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "obj")]
        new bool Equals([CanBeNull] object obj);

        #endregion

        #region GetHashCode

        [Description("Returns a hash code for the current object.")]
        new int GetHashCode();

        #endregion

        #region GetType

        /// <summary>
        /// Marked CanBeNull here, so COM callers must allow for a missing Type.
        /// </summary>
        [Description("Gets the Type of the current instance.")]
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
        new Type GetType();

        #endregion

        #endregion

        #region DisplayString

        /// <summary>
        /// The display string for the current object.
        /// </summary>
        [DispId(0)]
        [CanBeNull]
        string DisplayString
        {
            // DispId 0 makes DisplayString the default member for late-bound COM callers, so a
            // bare object reference in script reads this value.
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region State

        /// <summary>
        /// An arbitrary object associated with the Handle.
        /// </summary>
        [CanBeNull]
        object State
        {
            [Description("An arbitrary object associated with the Handle.")]
            get;
            // Any client can replace the state, and null is allowed.
            set;
        }

        #endregion

        #region Handle

        /// <summary>
        /// Gets or sets the integer handle that is an argument to the operation.
        /// </summary>
        int Handle
        {
            // The interface sets no range, so zero or negative values reach implementations
            // unchecked.
            [Description("Gets or sets the integer handle that is an argument to the operation.")]
            get;
            set;
        }

        #endregion
    }

    #endregion
}
