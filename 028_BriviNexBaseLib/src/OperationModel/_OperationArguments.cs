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
    #region Interface _OperationArguments

    /// <summary>
    /// Holds arguments of an operation.
    /// </summary>
    /// <remarks>
    /// When you design an operation, try to come up with a logic how the operation will
    /// be extended in the future.
    /// Do not rely on the property setters having no side effects. Some clients may perform
    /// shallow copy operation when copying arguments.
    /// </remarks>
    [ComVisible(true)]
    [Description("Holds arguments of an operation.")]
    [Guid("EEE67FFB-A7B3-43C3-8BD9-47F2805C529A")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [MembersFrom(typeof(_Info))]
    [SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [SuppressMessage("Microsoft.Naming", "CA1711:IdentifiersShouldNotHaveIncorrectSuffix")]
    [SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
    public interface _OperationArguments
    {
        #region Common COM members

        #region Equals

        /// <summary>
        /// Equals, GetHashCode and GetType are redeclared with "new" so COM clients can reach them.
        /// ToString is not redeclared on this interface, unlike the derived ones.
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
            // DispId 0 marks the default member for late-bound COM access. Only one member per
            // interface may hold it.
            [Description("The display string for the current object.")]
            get;
        }

        #endregion

        #region State

        /// <summary>
        /// An arbitrary object associated with the operation.
        /// </summary>
        /// <remarks>The <b>State</b> property serves to store context information and is not meaningful for the
        /// equality of the current object and the object passed as <em>obj</em>.</remarks>
        [CanBeNull]
        object State
        {
            // The remarks exclude State from equality, so two argument objects with different
            // State can still compare equal. Because copies may be shallow, a copy can share the
            // same State instance.
            [Description("An arbitrary object associated with the operation.")]
            get;
            set;
        }

        #endregion
    }

    #endregion
}
