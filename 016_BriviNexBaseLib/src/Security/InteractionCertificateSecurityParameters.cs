/*
 * Holds two timeouts, in milliseconds, for how long a certificate interaction may wait for a user:
 * one to accept or reject a remote certificate and one to supply local certificates. Both start at
 * Timeout.Infinite (-1), which matches their DefaultValue attributes. Each setter rejects values
 * that TimeoutUtilities.IsValidTimeout does not accept. Copying, equality, hashing and
 * serialization each handle exactly these two values on top of what the Parameters base class
 * contributes, so any new field has to be added to all of them.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.ComponentModel.DataAnnotations;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Threading.Utilities;

namespace BriviNex.BaseLib.Security;

/// <summary>
/// Contains parameters for the certificate security interaction.
/// </summary>
[Serializable]
[ComVisible(false)]
[Description("Contains parameters for the certificate security interaction.")]
[DisplayName("Interaction Certificate Security Parameters")]
public class InteractionCertificateSecurityParameters : Parameters
{
    public InteractionCertificateSecurityParameters()
    {
    }

    /// <summary>
    /// Copies through the property setters, so the source values pass the same timeout check again.
    /// </summary>
    public InteractionCertificateSecurityParameters
        ([NotNull] InteractionCertificateSecurityParameters interactionCertificateSecurityParameters)
    {
        Diagnostics.Always.RequiresNotNull(interactionCertificateSecurityParameters, nameof(interactionCertificateSecurityParameters));

        GetLocalCertificatesTimeout = interactionCertificateSecurityParameters.GetLocalCertificatesTimeout;
        ValidateRemoteCertificateTimeout = interactionCertificateSecurityParameters.ValidateRemoteCertificateTimeout;
    }

    /// <summary>
    /// Deserialization constructor; the key strings read here must match those written by
    /// GetObjectData, since SerializationInfo.GetInt32 throws when a key is absent.
    /// </summary>
    protected InteractionCertificateSecurityParameters(
        [NotNull] SerializationInfo info,
        StreamingContext context)
        : base(Diagnostics.Always.PassThroughNonNull(info, nameof(info)), context)
    {
        _getLocalCertificatesTimeout = info.GetInt32("GetLocalCertificatesTimeout");
        _validateRemoteCertificateTimeout = info.GetInt32("ValidateRemoteCertificateTimeout");
    }

    [DefaultValue(-1)]
    [Description("Maximum time to wait for the user to accept or reject the remote certificate. In milliseconds.")]
    [DisplayName("Validate Remote Certificate Timeout")]
    [PropertyBehavior(true)]
    [UnitOfMeasure("ms")]
    public int ValidateRemoteCertificateTimeout
    {
        get
        {
            return _validateRemoteCertificateTimeout;
        }
        set
        {
            Diagnostics.Always.Requires(TimeoutUtilities.IsValidTimeout(value), "value");
            _validateRemoteCertificateTimeout = value;
        }
    }

    #region GetLocalCertificatesTimeout

    [DefaultValue(-1)]
    [Description("Maximum time to wait for the user to supply local certificates. In milliseconds.")]
    [DisplayName("Get Local Certificates Timeout")]
    [PropertyBehavior(true)]
    [UnitOfMeasure("ms")]
    public int GetLocalCertificatesTimeout
    {
        get
        {
            return _getLocalCertificatesTimeout;
        }
        set
        {
            Diagnostics.Always.Requires(TimeoutUtilities.IsValidTimeout(value), "value");
            _getLocalCertificatesTimeout = value;
        }
    }

    #endregion

    public override bool Equals
        (object? obj)
    {
        if (obj is null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        // Exact type comparison keeps equality symmetric: an instance of a derived class never
        // equals an instance of this class, even when the timeouts are equal.
        if (obj.GetType() != GetType())
            return false;

        return Equals((InteractionCertificateSecurityParameters) obj);
    }

    /// <summary>
    /// Mixes the base hash with both timeouts using the multiplier 397; for example, with a base
    /// hash of 0 and both timeouts at -1, (0 ^ -1) gives -1, times 397 gives -397, and -397 ^ -1
    /// gives 396. Equals compares the same fields, so equal instances hash alike.
    /// </summary>
    public override int GetHashCode()
    {
        return
            ((base.GetHashCode() * 397) ^
                _getLocalCertificatesTimeout) * 397 ^ _validateRemoteCertificateTimeout;
    }

    /// <summary>
    /// Uses the static object.Equals, which returns true for two nulls or the same reference, false
    /// when only one side is null, and otherwise calls the overridden Equals(object).
    /// </summary>
    public static bool operator ==
        ([CanBeNull] InteractionCertificateSecurityParameters? left, [CanBeNull] InteractionCertificateSecurityParameters? right)
    {
        return Equals(left, right);
    }

    public static bool operator !=
        ([CanBeNull] InteractionCertificateSecurityParameters? left, [CanBeNull] InteractionCertificateSecurityParameters? right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Returns a new, separate instance built by the copy constructor, so changing the clone's
    /// timeouts leaves this instance unchanged.
    /// </summary>
    public override object Clone()
    {
        return DeepClone();
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Diagnostics.Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);

        // These key names are read back by the protected deserialization constructor.
        info.AddValue("GetLocalCertificatesTimeout", GetLocalCertificatesTimeout);
        info.AddValue("ValidateRemoteCertificateTimeout", ValidateRemoteCertificateTimeout);
    }

    protected bool Equals([NotNull] InteractionCertificateSecurityParameters other)
    {
        Diagnostics.Always.RequiresNotNull(other, nameof(other));

        return base.Equals(other)
            && _getLocalCertificatesTimeout == other._getLocalCertificatesTimeout
            && _validateRemoteCertificateTimeout == other._validateRemoteCertificateTimeout;
    }

    [NotNull]
    private InteractionCertificateSecurityParameters DeepClone()
    {
        return new InteractionCertificateSecurityParameters(this);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _getLocalCertificatesTimeout = Timeout.Infinite;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private int _validateRemoteCertificateTimeout = Timeout.Infinite;

    /// <summary>
    /// Gets the new instance of <see cref="InteractionCertificateSecurityParameters" />, initialized with default parameter values.
    /// </summary>
    /// <value>
    /// A new instance of <see cref="InteractionCertificateSecurityParameters" />, initialized with default parameter values.
    /// </value>
    /// <remarks>At every call returns a new instance.</remarks>
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static InteractionCertificateSecurityParameters Default => new InteractionCertificateSecurityParameters();
}
