/*
 * Holds two timeouts in milliseconds, one for supplying local certificates and one for accepting
 * or rejecting a remote certificate, on top of the state kept by the base Parameters class. Both
 * fields start at -1, and the property setters accept only values that pass
 * TimeoutUtilities.IsValidTimeout. The same two fields appear in the copy constructor, the
 * serialization constructor, GetObjectData, Equals and GetHashCode, so a new field must be added
 * to each of them to keep copies, round trips and comparisons consistent. Clone goes through the
 * copy constructor, and serialization writes the values under string keys that the protected
 * constructor reads back by the same names.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Design;
using System.Runtime.Serialization;
using BriviNex.BaseLib.ComponentModel;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Design;
using BriviNex.BaseLib.Security.ComTypes;
using BriviNex.BaseLib.Security.Cryptography.PkiCertificates;
using BriviNex.BaseLib.Security.OperationModel;
using BriviNex.BaseLib.Threading.Utilities;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.BaseLib.Security.Internal
{
#region <InteractionCertificateSecurityParameters>

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Contains parameters for the certificate security interaction.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

[Serializable]
[System.ComponentModel.Description("Contains parameters for the certificate security interaction.")]
[System.ComponentModel.DisplayName("Interaction Certificate Security Parameters")]
[System.Runtime.InteropServices.Guid("36F5C870-B5D7-4CAE-9700-602A4271F7D7")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[TypeConverter(typeof(ExpandableObjectConverter))]
[System.CLSCompliant(true)]
[System.Runtime.InteropServices.ComVisible(true)]
[System.Runtime.InteropServices.ComDefaultInterface(typeof(_InteractionCertificateSecurityParameters))]
public class InteractionCertificateSecurityParameters : Parameters, _InteractionCertificateSecurityParameters
{
    /// <summary>Creates an instance.</summary>
    [SuppressMessage("Microsoft.Security", "CA2123:OverrideLinkDemandsShouldBeIdenticalToBase")]
    public InteractionCertificateSecurityParameters()
    {
    }

    /// <summary>Creates an instance.</summary>
    public InteractionCertificateSecurityParameters([NotNull] InteractionCertificateSecurityParameters interactionCertificateSecurityParameters) :
        base(Always.PassThroughNonNull(interactionCertificateSecurityParameters, nameof(interactionCertificateSecurityParameters)))
    {
        // PassThroughNonNull in the initializer has already checked the argument before the base
        // constructor ran; this check repeats that rule in the constructor body.
        Always.RequiresNotNull(interactionCertificateSecurityParameters, nameof(interactionCertificateSecurityParameters));

        // The copy assigns through the property setters, so each timeout is checked again by
        // IsValidTimeout rather than written straight into the field.
        GetLocalCertificatesTimeout = interactionCertificateSecurityParameters.GetLocalCertificatesTimeout;
        ValidateRemoteCertificateTimeout = interactionCertificateSecurityParameters.ValidateRemoteCertificateTimeout;
    }

    /// <summary>
    /// Called by the runtime formatter during deserialization; the base part is restored first from
    /// the same SerializationInfo.
    /// </summary>
    protected InteractionCertificateSecurityParameters([NotNull] SerializationInfo info, StreamingContext context) :
        base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The fields are set directly here, so deserialized values do not pass through the
        // setters' IsValidTimeout check; the keys must match the ones written in GetObjectData.
        _getLocalCertificatesTimeout = info.GetInt32("GetLocalCertificatesTimeout");
        _validateRemoteCertificateTimeout = info.GetInt32("ValidateRemoteCertificateTimeout");
    }

#region Public properties

    /// <summary>Default value &ndash; all values set to their default.</summary>

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [NotNull]
    public static InteractionCertificateSecurityParameters Default => new InteractionCertificateSecurityParameters();

#endregion

#region "Equals"

    /// <summary>
    /// The static object.Equals returns true when both sides are null or the same reference, false
    /// when only one is null, and otherwise calls the Equals(object) override below.
    /// </summary>
    public static bool operator ==([CanBeNull] InteractionCertificateSecurityParameters left, [CanBeNull] InteractionCertificateSecurityParameters right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Defined as the exact negation of ==, so the two operators always agree.
    /// </summary>
    public static bool operator !=([CanBeNull] InteractionCertificateSecurityParameters left, [CanBeNull] InteractionCertificateSecurityParameters right)
    {
        return !Equals(left, right);
    }

#endregion

#region Private instance fields

    /// <summary>
    /// -1 matches the DefaultValue(-1) attribute on the property, so designers treat a fresh
    /// instance as unchanged.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int _getLocalCertificatesTimeout = -1;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private int _validateRemoteCertificateTimeout = -1;

#endregion

#region Public instance properties
#pragma warning disable 1591

    /// <summary>Maximum time to wait for the user to supply local certificates. In milliseconds.</summary>
    [System.ComponentModel.DefaultValue(-1)]
    [UnitOfMeasure("ms")]
    [System.ComponentModel.Description("Maximum time to wait for the user to supply local certificates. In milliseconds.")]
    [DisplayName("Get Local Certificates Timeout")]
    [PropertyBehavior(true)]
    public int GetLocalCertificatesTimeout
    {
        get => _getLocalCertificatesTimeout;
        set
        {
            // The check comes before the assignment, so an invalid value throws and leaves the
            // previous timeout in place.
            Always.Requires(TimeoutUtilities.IsValidTimeout(value), nameof(value));
            _getLocalCertificatesTimeout = value;
        }
    }

    /// <summary>Maximum time to wait for the user to accept or reject the remote certificate. In milliseconds.</summary>
    [System.ComponentModel.DefaultValue(-1)]
    [UnitOfMeasure("ms")]
    [System.ComponentModel.Description("Maximum time to wait for the user to accept or reject the remote certificate. In milliseconds.")]
    [DisplayName("Validate Remote Certificate Timeout")]
    [PropertyBehavior(true)]
    public int ValidateRemoteCertificateTimeout
    {
        get => _validateRemoteCertificateTimeout;
        set
        {
            // Same rule as the other timeout: the value is checked first, and an invalid one is
            // never stored.
            Always.Requires(TimeoutUtilities.IsValidTimeout(value), nameof(value));
            _validateRemoteCertificateTimeout = value;
        }
    }

#pragma warning restore 1591
    #endregion

    #region Equality members
#pragma warning disable 1591

    /// <summary>
    /// Called only from Equals(object) after it has ruled out null and a different runtime type; it
    /// compares the base state and then both timeouts.
    /// </summary>
    protected bool Equals([NotNull] InteractionCertificateSecurityParameters other)
    {
        Always.RequiresNotNull(other, nameof(other));

        return base.Equals(other) &&
            _getLocalCertificatesTimeout == other._getLocalCertificatesTimeout &&
            _validateRemoteCertificateTimeout == other._validateRemoteCertificateTimeout;
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj))
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The runtime types must match exactly, so an instance of a derived class never equals a
        // base instance with the same values, and the cast that follows cannot fail.
        return obj.GetType() == GetType() && Equals((InteractionCertificateSecurityParameters)obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            var result = base.GetHashCode();
            // unchecked lets the multiplication wrap instead of throwing. For example, a base hash
            // of 1 with both timeouts at -1 gives 397 ^ -1 = -398, then -398 * 397 = -158006, and
            // -158006 ^ -1 = 158005.
            result = (result * 397) ^ _getLocalCertificatesTimeout;
            result = (result * 397) ^ _validateRemoteCertificateTimeout;
            return result;
        }
    }

#pragma warning restore 1591
    #endregion

    #region "Clone"

    /// <summary>
    /// The copy is built by the copy constructor, so the base state is copied by the base copy
    /// constructor and the timeouts are copied through the validating setters.
    /// </summary>
    public override object Clone()
    {
        return DeepClone();
    }

    [NotNull]
    private InteractionCertificateSecurityParameters DeepClone()
    {
        return new InteractionCertificateSecurityParameters(this);
    }

    #endregion

    #region Serialization
#pragma warning disable 1591

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // The base state is written first so the base serialization constructor finds its own
        // values in the same SerializationInfo.
        base.GetObjectData(info, context);

        // These key names must stay identical to the ones the serialization constructor reads, or
        // deserialization fails to find the values.
        info.AddValue("GetLocalCertificatesTimeout", GetLocalCertificatesTimeout);
        info.AddValue("ValidateRemoteCertificateTimeout", ValidateRemoteCertificateTimeout);
    }

#pragma warning restore 1591
    #endregion

    #region Implementation of _Parameters

#pragma warning disable 1591

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    string _InteractionCertificateSecurityParameters.DisplayString => ToString()!;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string? _InteractionCertificateSecurityParameters.StandardName
    {
        // Forwards to the base class's _Parameters implementation through an interface cast;
        // IgnoreDataMember keeps this forwarding property out of data-contract serialization.
        get => ((_Parameters)this).StandardName;
        set => ((_Parameters)this).StandardName = value;
    }

    Type _InteractionCertificateSecurityParameters.GetType() => GetType();

#pragma warning restore 1591
    #endregion

}

#endregion

}
