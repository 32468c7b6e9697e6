/*
 * Declares the COM-visible contract for an alias filter, which gathers selection conditions
 * (namespace, alias type with optional subtypes, category names and a name pattern) and tests
 * candidate alias info objects against them through Satisfies. Because the interface is
 * InterfaceIsIUnknown, COM clients bind to its members by vtable slot in declaration order, so
 * reordering, inserting or removing members breaks clients built against the current layout. The
 * object members ToString, Equals, GetHashCode and GetType are redeclared so that those clients
 * can reach them through this vtable. DisplayString carries DispId 0, which makes it the default
 * member for late-bound callers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

using BriviNex.BaseLib.Collections.Specialized;

#pragma warning disable 1591

namespace BriviNex.BaseLib.Aliasing.ComTypes
{
    /// <summary>
    /// Specifies conditions for selecting aliases.
    /// COM Interface Principal
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1050:DeclareTypesInNamespaces")]
    [System.CLSCompliant(false)]
    [BriviNex.BaseLib.Annotations.InterfaceKind(BriviNex.BaseLib.Annotations.ComInterfaceKind.Object)]
    [BriviNex.BaseLib.Annotations.MembersFrom(typeof(BriviNex.BaseLib.ComTypes._Info))]
    [System.Runtime.InteropServices.GuidAttribute("8AD1E688-983D-40A2-9F32-52A42E3BAC6E")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    [System.ComponentModel.DescriptionAttribute("Specifies conditions for selecting aliases.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1715:Identifiers should have correct prefix", Justification = "COM naming convention")]
    public interface _AliasFilter {
        #region Methods shared from BriviNex.BaseLib.ComTypes._Info
        
        /// <summary>
        /// Returns a string that represents the current object. 
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.DescriptionAttribute("Returns a string that represents the current object.")]
        string ToString();

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Determines whether the specified object is equal to the current object.")]
        bool Equals([JetBrains.Annotations.CanBeNull] object obj);
        
        /// <summary>
        /// Returns a hash code for the current object.
        /// </summary>
        [System.ComponentModel.DescriptionAttribute("Returns a hash code for the current object.")]
        int GetHashCode();
        
        /// <summary>
        /// Gets the Type of the current instance.
        /// </summary>
        [JetBrains.Annotations.CanBeNull]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [System.ComponentModel.DescriptionAttribute("Gets the Type of the current instance.")]
        new System.Type GetType();
        
        #endregion
        
        #region Methods

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        [JetBrains.Annotations.NotNull]
        [System.ComponentModel.DescriptionAttribute("Creates a new object that is a copy of the current instance.")]
        object Clone();

        #endregion

        #region Properties
        
        /// <summary>
        /// Returns the display string for the current object.
        /// </summary>
        [BriviNex.BaseLib.Annotations.ImplementedThrough(typeof(object), nameof(ToString))]
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [JetBrains.Annotations.CanBeNull]
        [System.Runtime.InteropServices.DispIdAttribute(0)]
        string DisplayString { [System.ComponentModel.DescriptionAttribute("The display string for the current object.")] get; }

        /// <summary>
        /// Alias Namespace
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [JetBrains.Annotations.NotNull]
        string AliasNamespace
        {
            // The NotNull on the property applies to what readers get, so the getter is expected
            // to hand back a string even when no namespace condition is set.
            [System.ComponentModel.DescriptionAttribute("When not empty, specifies the namespace of aliases permitted by the filter.")]
            get;
            // Only the setter is marked CanBeNull, so callers may pass null here while the
            // getter's NotNull contract still stands; the implementing class decides how null is
            // stored.
            [JetBrains.Annotations.CanBeNull]
            set;
        }

        /// <summary>
        /// Alias Type
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [JetBrains.Annotations.NotNull]
        System.Type AliasType
        {
            // Unlike the string conditions, this one has no empty form: the property is NotNull,
            // so every filter reports some alias type, and IncludeSubtypes widens matching from
            // that exact type to types derived from it.
            [System.ComponentModel.DescriptionAttribute("The type of the aliases permitted by the filter.")]
            get;
            // Null is rejected here with ArgumentNullException, unlike the AliasNamespace and
            // NamePattern setters, which accept null.
            [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
            set;
        }

        /// <summary>
        /// Category List
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [JetBrains.Annotations.ItemNotNull]
        [JetBrains.Annotations.NotNull]
        StringCollection Categories { [System.ComponentModel.DescriptionAttribute("When not empty, specifies the names of alias categories permitted by the filter.")] get; }

        /// <summary>
        /// Include Subtypes
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        bool IncludeSubtypes { [System.ComponentModel.DescriptionAttribute("Determines whether subtypes of the specified alias type will also be permitted by the filter.")] get; set; }

        /// <summary>
        /// Name pattern
        /// </summary>
        [BriviNex.BaseLib.Annotations.ThrowsNothing]
        [JetBrains.Annotations.NotNull]
        string NamePattern
        {
            // The pattern syntax is not fixed by this interface; Satisfies in the implementing
            // class applies it.
            [System.ComponentModel.DescriptionAttribute("When not empty, specified the pattern of alias names permitted by the filter.")]
            get;
            // As with AliasNamespace, null is accepted on assignment while reads stay non-null
            // under the property's NotNull contract.
            [JetBrains.Annotations.CanBeNull]
            set;
        }
        
        #endregion

        #region Other Members
        #region Method Satisfies

        /// <summary>
        /// Determines whether the given alias info satisfies this alias filter.
        /// </summary>
        [BriviNex.BaseLib.Annotations.Throws(typeof(System.ArgumentNullException))]
        [System.ComponentModel.DescriptionAttribute("Determines whether the given alias info satisfies this alias filter.")]
        bool Satisfies([JetBrains.Annotations.NotNull] object aliasInfo);

        #endregion
        #endregion
    }
#pragma warning restore 1591
}
