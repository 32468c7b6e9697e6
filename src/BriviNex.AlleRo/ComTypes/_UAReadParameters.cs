/*
 * Declares the COM-visible interface for the parameters of an OPC UA read: the encoding name
 * requested for a variable's Value attribute and the maximum acceptable age of the value.
 * StandardName names a standard combination of these settings. The System.Object members are
 * redeclared so COM callers reach them through this interface's vtable, and _Parameters is named
 * as a further member source.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Collections;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Runtime;

using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.Discovery;
using BriviNex.EasyOpc.UA.Navigation;

// ReSharper disable PartialTypeWithSinglePart
// ReSharper disable RedundantEmptyNamespaceBody

namespace BriviNex.EasyOpc.UA.ComTypes
{
    [CLSCompliant(false)]
    [ComVisible(true)]
    [Description("Contains parameters for OPC-UA read operations, such as the maximum age of the value.")]
    [Guid("F50E67FF-583F-4666-956F-79A6E8992B9D")]
    [InterfaceKind(ComInterfaceKind.Object)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [MembersFrom(typeof(_Parameters))]
    public interface _UAReadParameters
    {
        [NotNull]
        [Description("Returns a string that represents the current object.")]
        string ToString();

        [Description("Determines whether the specified object is equal to the current object.")]
        bool Equals([CanBeNull] object obj);

        [Description("Returns a hash code for the current object.")]
        int GetHashCode();

        [CanBeNull]
        [Description("Gets the Type of the current instance.")]
        [ThrowsNothing]
        Type GetType();

        [CanBeNull]
        [DispId(0)]
        [ImplementedThrough(typeof(object), "ToString")]
        string DisplayString
        {
            [Description("The display string for the current object.")]
            get;
        }

        [Description("Creates a new object that is a copy of the current instance.")]
        [NotNull]
        object Clone();

        /// <summary>
        /// The getter never throws and returns an empty string for a non-standard combination. The
        /// setter accepts null and is declared to throw ArgumentException.
        /// </summary>
        [NotNull]
        string StandardName
        {
            [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
            [ThrowsNothing]
            get;
            [CanBeNull]
            [Throws(typeof(ArgumentException))]
            set;
        }

        /// <summary>
        /// The getter is NotNull, and assigning null is declared to throw ArgumentNullException.
        /// </summary>
        [NotNull]
        UAQualifiedName EncodingName
        {
            [Description("Name of the encoding that the server should use when returning the Value attribute of a variable.")]
            get;
            [Throws(typeof(ArgumentNullException))]
            set;
        }

        /// <summary>
        /// ValueLimits sets the range from 0 to double.MaxValue, in milliseconds, and the setter is
        /// declared to throw ArgumentOutOfRangeException. For example, 0 lies inside the range,
        /// while -1 lies outside it.
        /// </summary>
        [ValueLimits(0d, double.MaxValue)]
        double MaximumAge
        {
            [Description("Maximum age of the value to be read (in milliseconds).")]
            get;
            [Throws(typeof(ArgumentOutOfRangeException))]
            set;
        }
    }
}
