using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Application.ComTypes;

/// <summary>
/// COM-visible interface to <see cref="UACertificateRequestParameters"/>.
/// </summary>
[CLSCompliant(false), ComVisible(true), Guid("2D9D29A3-02C1-4643-A9FE-9B665CCEF2E3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[Description("Contains parameters for obtaining a new application certificate from the OPC UA Global Discovery Server (GDS).")]
[InterfaceKind(ComInterfaceKind.DefaultDisplayString), MembersFrom(typeof(_Parameters))]
public interface _UACertificateRequestParameters
{
    /// <summary>
    /// Gives the textual form of this object.
    /// </summary>
    [NotNull, Description("Returns a string that represents the current object.")]
    string ToString();

    /// <summary>
    /// Tells whether another object equals this one.
    /// </summary>
    [Description("Determines whether the specified object is equal to the current object.")]
    bool Equals([CanBeNull] object? obj);

    /// <summary>
    /// Gives the hash code of this object.
    /// </summary>
    [Description("Returns a hash code for the current object.")]
    int GetHashCode();

    /// <summary>
    /// Gives the runtime type of this instance.
    /// </summary>
    [CanBeNull, Description("Gets the Type of the current instance."), ThrowsNothing]
    Type? GetType();

    /// <summary>
    /// The text used to display this object.
    /// </summary>
    [CanBeNull, DispId(0), ImplementedThrough(typeof(object), "ToString")]
    string? DisplayString { [Description("The display string for the current object.")] get; }

    /// <summary>
    /// Makes a copy of this instance.
    /// </summary>
    [Description("Creates a new object that is a copy of the current instance."), NotNull]
    object Clone();

    /// <summary>
    /// <b>StandardName</b> property allows the program to use a symbolic name of one of the standard certificate parameter sets.
    /// </summary>
    [NotNull]
    string StandardName
    {
        // The getter is declared never to return null and never to throw. When the current
        // parameter combination has no standard name, it returns an empty string rather than null,
        // so callers can compare the result without a null check.
        [Description("A symbolic name of the current parameter combination if it has a standard name. Empty otherwise.")]
        [ThrowsNothing]
        get;
        // The setter is annotated to accept null, but the property as a whole is marked non-null.
        // A value read back after assigning null is therefore never null. The setter is the only
        // part of this property declared to raise ArgumentException.
        [CanBeNull]
        [Throws(typeof(ArgumentException))]
        set;
    }

    /// <summary>
    /// Password needed to access the private key stored in the file.
    /// </summary>
    [CanBeNull]
    string? FilePrivateKeyPassword { [Description("Password needed to access the private key stored in the file.")] get; set; }

    /// <summary>
    /// The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the operation.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    UAEndpointDescriptor GdsEndpointDescriptor { [Description("The endpoint descriptor of the Global Discover Server (GDS) that will be used for performing the operation.")] get; set; }

    /// <summary>
    /// Name of the file with the own certificate private key.
    /// </summary>
    [CanBeNull]
    string? PrivateKeyFileName { [Description("Name of the file with the own certificate private key.")] get; set; }

    /// <summary>
    /// The format of the private key.
    /// </summary>
    [CanBeNull]
    string? PrivateKeyFormat { [Description("The format of the private key.")] get; set; }

    /// <summary>
    /// Determines whether a private key will be reused, if possible.
    /// </summary>
    bool TryReuseExistingPrivateKey { [Description("Determines whether a private key will be reused, if possible.")] get; set; }
}
