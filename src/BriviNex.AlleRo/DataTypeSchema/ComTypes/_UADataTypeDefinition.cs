using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.InformationModel;

namespace BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes
{
#region VarTypeFromAttribute

    /// <summary>
    /// An abstract type that provides metadata for custom OPC UA data types like structures and enumerations.
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.UADataTypeDefinition" />
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeSchema.ComTypes._UADataTypeDefinition" />
    /// <seealso cref="BriviNex.BaseLib.ComTypes._Info" />
    [MembersFromAttribute(typeof(_Info))]
    [InterfaceKind(ComInterfaceKind.DualUseForUserImplementable)]
    [Description(
        @"An abstract type that provides metadata for custom OPC UA data types like structures and " +
        @"enumerations.")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("2D7CF054-797B-4B23-96F5-48B88962C797")]
    [CLSCompliant(false), ComVisible(true)]
    public interface _UADataTypeDefinition
    {
        #region _UADataTypeDefinition Members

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
            // DispId 0 marks DisplayString as the COM default member; its base behavior delegates
            // to ToString, so the two agree unless an implementation overrides it.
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

        #endregion
    }

#endregion
}
