using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Annotations;

namespace BriviNex.EasyOpc.UA.DataTypeModel.ComTypes
{
#region VarTypeFromAttribute

    /// <summary>
    /// Contains parameters for OPC UA server-based data type model provider.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeModel.UAServerDtmpParameters" />
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeModel.ComTypes._UAServerDtmpParameters" />
    /// <seealso cref="BriviNex.BaseLib.ComTypes._Parameters" />
    [MembersFromAttribute(typeof(BriviNex.BaseLib.ComTypes._Parameters))]
    [InterfaceKind(ComInterfaceKind.DualUseForUserImplementable)]
    [Description("Contains parameters for OPC UA server-based data type model provider.")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("715D8226-BC54-4900-A67A-BFCBEB125694")]
    [CLSCompliant(false), ComVisible(true)]
    public interface _UAServerDtmpParameters
    {
        #region _UAServerDtmpParameters Members

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        [Description("Returns a string that represents the current object.")]
        [NotNull]
        new string ToString();
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [Description("Determines whether the specified object is equal to the current object.")]
        new bool Equals(
            [CanBeNull]
            object obj
        );
        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [Description("Returns a hash code for the current object.")]
        new int GetHashCode();
        /// <summary>
        /// Gets the <see cref="T:System.Type" /> of the current instance.
        /// </summary>
        /// <returns>
        /// The exact runtime type of the current instance.
        /// </returns>
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        [CanBeNull]
        new Type GetType();
        /// <summary>
        /// The display string for the current object.
        /// </summary>
        /// <remarks>
        /// The default implementation returns the same as <see cref="ToString"/>. Override the <see cref="IDesignerDisplayStringProvider.DisplayString"/>
        /// to return more user-friendly strings.
        /// </remarks>
        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), nameof(ToString))]
        string DisplayString
        {
            // The DisplayString getter is DispId 0, so COM clients reading the object's default
            // value get this property, which maps to ToString by default.
            [Description("The display string for the current object.")]
            get;
        }
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();
        /// <summary>
        /// A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.
        /// </summary>
        [NotNull]
        string StandardName
        {
            // The getter is marked ThrowsNothing and NotNull, so a parameter combination with no
            // standard name yields an empty string, never null.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [ThrowsNothing]
            get;
            // The setter accepts null but may throw ArgumentException, so a name that matches no
            // standard combination is rejected rather than stored.
            [CanBeNull]
            [Throws(typeof(ArgumentException))]
            set;
        }

        #endregion
    }

#endregion
}
