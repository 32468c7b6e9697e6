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
    /// Contains parameters for XML Schema data type system (in OPC UA).
    /// </summary>
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeModel.UAXmlSchemaDtsParameters" />
    /// <seealso cref="BriviNex.EasyOpc.UA.DataTypeModel.ComTypes._UAXmlSchemaDtsParameters" />
    [MembersFromAttribute(typeof(_UADataTypeSystemParameters))]
    [InterfaceKind(ComInterfaceKind.DualUseForUserImplementable)]
    [Description("Contains parameters for XML Schema data type system (in OPC UA).")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("62935881-3269-488A-AB88-ADC9C5AAFF8A")]
    [CLSCompliant(false), ComVisible(true)]
    public interface _UAXmlSchemaDtsParameters
    {
        #region _UAXmlSchemaDtsParameters Members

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
            // DispId 0 makes DisplayString the default member for COM callers; unless an
            // implementation overrides it, it returns the same text as ToString.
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
            // Reading StandardName never throws and never returns null; an empty string means the
            // current settings have no standard name.
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [ThrowsNothing]
            get;
            // Null is allowed as input, but an unrecognized name raises ArgumentException, so
            // callers should not assign names that are not standard.
            [CanBeNull]
            [Throws(typeof(ArgumentException))]
            set;
        }
        /// <summary>
        /// Determines whether the data type system allows the type names reference themselves circularly (directly or indirectly).
        /// </summary>
        bool AllowCircularTypeNameReferences
        {
            // When this is false, a type name that refers back to itself, directly or through
            // other types, is not allowed by the data type system.
            [Description("Determines whether the data type system allows the type names reference themselves circularly (directly or indirectly).")]
            get;
            set;
        }
        /// <summary>
        /// Determines whether the data type description will be restricted to the lowest level data types only.
        /// </summary>
        bool SelectLowestLevelDataTypeDescription
        {
            // When this is true, the description is limited to the lowest level data types instead
            // of also including the higher levels.
            [Description("Determines whether the data type description will be restricted to the lowest level data types only.")]
            get;
            set;
        }

        #endregion
    }

#endregion
}
