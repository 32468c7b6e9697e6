/*
 * Declares the COM-visible, IUnknown-based interface to the settings of an OPC-DA client that
 * sorts subscriptions into buckets by parameter value. It has a bucket density for percent
 * deadband and one for update rate, plus StandardName and Object's members for COM callers.
 * Members bind by vtable slot in declaration order under the fixed Guid, so their order and the
 * Guid must stay fixed.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.DataAccess.Optimization.ComTypes
{
#region Interface _DAParameterBucketingParameters

/// <summary>
/// Contains parameters for OPC-DA parameter bucketing client.
/// </summary>
[CLSCompliant(false)]
[ComVisible(true)]
[Description("Contains parameters for OPC-DA parameter bucketing client.")]
[Guid("0C39832A-300E-420E-B537-E108747524F5")]
[InterfaceKind(ComInterfaceKind.PublicInterface)]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[MembersFrom(typeof(_Parameters))]
public interface _DAParameterBucketingParameters
{
    /// <summary>
    /// Object's members are listed so COM clients can compare, hash and describe these parameters.
    /// </summary>
    [CanBeNull]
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

    /// <summary>
    /// DispId(0) marks DisplayString as the default member in COM type information. The attribute
    /// names Object.ToString as its source.
    /// </summary>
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
    /// The getter is NotNull but the setter accepts null, so assigning null never makes a read
    /// return null. A combination without a standard name reads back as empty.
    /// </summary>
    [NotNull]
    string StandardName
    {
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        get;
        [CanBeNull]
        set;
    }

    /// <summary>
    /// A decade is a tenfold range, and the density is a float so it can be fractional. For
    /// example, 2.0 buckets per decade means two buckets span the range from 1 to 10 percent
    /// deadband.
    /// </summary>
    float PercentDeadbandBucketsPerDecade
    {
        [Description("Number of buckets per decade of percent deadband.")]
        get;
        set;
    }

    /// <summary>
    /// Update rates are bucketed the same way. At 2.0, the tenfold span from 100 ms to 1000 ms is
    /// covered by two buckets.
    /// </summary>
    float UpdateRateBucketsPerDecade
    {
        [Description("Number of buckets per decade of update rate.")]
        get;
        set;
    }
}

#endregion

};
