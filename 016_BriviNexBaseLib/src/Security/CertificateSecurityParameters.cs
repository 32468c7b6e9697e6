namespace BriviNex.BaseLib.Security;

#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Cryptography.X509Certificates;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
#if !NETFRAMEWORK
    using BriviNex.BaseLib.CommandLine;
    using BriviNex.BaseLib.CommandLine.Extensions;
#endif
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Security.ComTypes;
using BriviNex.BaseLib.Security.Internal;
using BriviNex.BaseLib.Testing;

#endregion

/// <summary>
/// Contains parameters that define the behavior related to certificate security.
/// </summary>
/// <remarks>
/// This class is not thread-safe.
/// </remarks>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_CertificateSecurityParameters))]
[Description("Contains parameters that define the behavior related to certificate security.")]
[Designable]
[DisplayName("Certificate Security Parameters")]
[CLSCompliant(true)]
[ComVisible(true)]
[Guid("C4C6A5B2-35A5-438C-806E-E62E9AD165A2")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.83.1181.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[Instances(typeof(CertificateSecurityParameters))]
public class CertificateSecurityParameters : Parameters, _CertificateSecurityParameters
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public CertificateSecurityParameters()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="certificateSecurityParameters">
    /// The certificate security parameters object that contains the values to set the member variables to.
    /// </param>
    public CertificateSecurityParameters([NotNull] CertificateSecurityParameters certificateSecurityParameters)
    {
        Always.RequiresNotNull(certificateSecurityParameters, nameof(certificateSecurityParameters));

        AllowInteraction = certificateSecurityParameters.AllowInteraction;
        AllowHandler = certificateSecurityParameters.AllowHandler;
        AllowStatic = certificateSecurityParameters.AllowStatic;
        _staticCertificateSecurityParameters = new StaticCertificateSecurityParameters(
            certificateSecurityParameters.StaticCertificateSecurityParameters);
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    protected CertificateSecurityParameters([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull(nameof(info)), context)
    {
        AllowInteraction = info.GetBoolean(nameof(AllowInteraction));
        AllowHandler = info.GetBoolean(nameof(AllowHandler));
        AllowStatic = info.GetBoolean(nameof(AllowStatic));
        _staticCertificateSecurityParameters =
            info.GetObjectNotNull<StaticCertificateSecurityParameters>(nameof(StaticCertificateSecurityParameters));
    }

    /// <summary>
    /// Returns a new instance of <see cref="CertificateSecurityParameters" /> with default values.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Since it is a fresh new instance, it is safe in a mutable sense.
    /// </para>
    /// </remarks>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [PublicAPI]
    [NotNull]
    public static CertificateSecurityParameters Default
    {
        get { return new CertificateSecurityParameters(); }
    }

    /// <summary>
    /// The "equals" operator.
    /// </summary>
    /// <returns>
    /// <b>True</b> if the two values are equal; <b>false</b> if they are unequal.
    /// </returns>
    /// <remarks>
    /// This operator gets called when an expression written in C# like <c>"left == right"</c> gets evaluated
    /// (as <c>"CertificateSecurityParameters.op_Equality(left, right)"</c>).
    /// </remarks>
    [PublicAPI]
    public static bool operator ==([CanBeNull] CertificateSecurityParameters left,
        [CanBeNull] CertificateSecurityParameters right)
    {
        return object.Equals(left, right);
    }

    /// <summary>
    /// The "not equals" operator.
    /// </summary>
    /// <returns>
    /// <b>True</b> if the two values are not equal; <b>false</b> if they are equal.
    /// </returns>
    /// <remarks>
    /// This operator gets called when an expression written in C# like <c>"left != right"</c> gets evaluated
    /// (as <c>"CertificateSecurityParameters.op_Inequality(left, right)"</c>).
    /// </remarks>
    [PublicAPI]
    public static bool operator !=([CanBeNull] CertificateSecurityParameters left,
        [CanBeNull] CertificateSecurityParameters right)
    {
        return !object.Equals(left, right);
    }

    /// <summary>
    /// Specifies whether a user interaction will be allowed to influence the certificate security behavior.
    /// </summary>
    [DefaultValue(true)]
    [Description("Specifies whether a user interaction will be allowed to influence the certificate security behavior.")]
    [DisplayName("Allow Interaction")]
    [PropertyBehavior(true)]
    public bool AllowInteraction { get; set; } = true;

    /// <summary>
    /// Specifies whether a handler in the code will be allowed to influence the certificate security behavior.
    /// </summary>
    [DefaultValue(true)]
    [Description("Specifies whether a handler in the code will be allowed to influence the certificate security behavior.")]
    [DisplayName("Allow Handler")]
    [PropertyBehavior(true)]
    public bool AllowHandler { get; set; } = true;

    /// <summary>
    /// Specifies whether a static definition will be allowed to influence the certificate security behavior.
    /// </summary>
    [DefaultValue(true)]
    [Description("Specifies whether a static definition will be allowed to influence the certificate security behavior.")]
    [DisplayName("Allow Static")]
    [PropertyBehavior(true)]
    public bool AllowStatic { get; set; } = true;

    /// <summary>
    /// Contains parameters that define the certificate security statically.
    /// </summary>
    [Description("Contains parameters that define the certificate security statically.")]
    [DisplayName("Static Certificate Security Parameters")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public StaticCertificateSecurityParameters StaticCertificateSecurityParameters
    {
        get { return _staticCertificateSecurityParameters; }
        set { _staticCertificateSecurityParameters = value.PassThroughNonNull(nameof(value)); }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    internal readonly InteractionCertificateSecurityParameters InteractionCertificateSecurityParameters =
        new InteractionCertificateSecurityParameters();

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private StaticCertificateSecurityParameters _staticCertificateSecurityParameters =
        new StaticCertificateSecurityParameters();

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <remarks>
    /// The syntax of the implementation is required by R# inspection RedundantNameQualifier.
    /// </remarks>
    public override bool Equals(object? obj)
    {
        if (obj is null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        if (obj.GetType() != GetType())
            return false;
        return Equals((CertificateSecurityParameters) obj);
    }

    /// <summary>
    /// Serves as a hash function for this type.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            var hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ _staticCertificateSecurityParameters.GetHashCode();
            hashCode = (hashCode * 397) ^ AllowHandler.GetHashCode();
            hashCode = (hashCode * 397) ^ AllowInteraction.GetHashCode();
            hashCode = (hashCode * 397) ^ AllowStatic.GetHashCode();
            return hashCode;
        }
    }

    /// <summary>
    /// Presents member variables in a diagnostically friendly way.
    /// </summary>
    public override string ToString()
    {
        return "Certificate Security Parameters";
    }

    /// <summary>
    /// Returns a clone of the object.
    /// </summary>
    /// <returns>
    /// The cloned object.
    /// </returns>
    public override object Clone()
    {
        return DeepClone();
    }

    // --- ISerializable support ---

    /// <summary>
    /// Sets the data necessary for fully deserializing this object.
    /// </summary>
    /// <param name="info">The object to be populated with serialization information.</param>
    /// <param name="context">The destination context of the serialization.</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        base.GetObjectData(info, context);

        info.AddValue(nameof(AllowHandler), AllowHandler);
        info.AddValue(nameof(AllowInteraction), AllowInteraction);
        info.AddValue(nameof(AllowStatic), AllowStatic);
        info.AddValue(nameof(StaticCertificateSecurityParameters), StaticCertificateSecurityParameters);
    }

    // ReSharper disable InconsistentNaming
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string _CertificateSecurityParameters.DisplayString
    {
        get { return ToString(); }
    }
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [IgnoreDataMember]
    string _CertificateSecurityParameters.StandardName
    {
        get { return ((_Parameters)this).StandardName; }
        set { ((_Parameters)this).StandardName = value; }
    }
    Type _CertificateSecurityParameters.GetType()
    {
        return GetType();
    }
    // ReSharper restore InconsistentNaming

    /// <summary>
    /// Determines if the specified certificate security parameters are equal to the current member variables.
    /// </summary>
    /// <param name="other">The parameters object to compare with <see langword="this"/>.</param>
    /// <returns>
    /// 	<b>true</b> if the specified parameters are equal to the current member variables; otherwise, <b>false</b>.
    /// </returns>
    protected bool Equals([NotNull] CertificateSecurityParameters other)
    {
        Always.RequiresNotNull(other, nameof(other));

        return
            base.Equals(other) &&
            Equals(_staticCertificateSecurityParameters, other._staticCertificateSecurityParameters) &&
            AllowHandler == other.AllowHandler &&
            AllowInteraction == other.AllowInteraction &&
            AllowStatic == other.AllowStatic;
    }
#if !NETFRAMEWORK
    /// <summary>
    /// Method that should be called during configuration of command line options.
    /// </summary>
    internal void AddToCommandLine([NotNull] IConfigureCommandLineOptions configureCommandLineOptions)
    {
        configureCommandLineOptions.AddSingleValueOption(
            "AllowInteraction", "ai", $"Allow interaction (default {AllowInteraction})", "bool", 
            s => AllowInteraction = bool.Parse(s));
        configureCommandLineOptions.AddSingleValueOption(
            "AllowStatic", "as", $"Allow static (default {AllowStatic})", "bool", 
            s => AllowStatic = bool.Parse(s));
        StaticCertificateSecurityParameters.AddToCommandLine(configureCommandLineOptions);
    }
#endif

    /// <summary>
    /// Returns a clone of the object (in specifically typed form).
    /// </summary>
    /// <returns>
    /// The cloned object.
    /// </returns>
    [NotNull]
    private CertificateSecurityParameters DeepClone()
    {
        return new CertificateSecurityParameters(this);
    }

    [ObjectInvariantMethod]
    [CodeAnalysisSuppression("CodeContracts", "CC1055",
        Justification = "Traditional 'ObjectInvariant' name used in CodeContracts")]
    [CodeAnalysisSuppression("CodeContracts", "CC1036",
        Justification = "Trivial property")]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    // ReSharper disable UnusedMember.Local
    private void ResetStaticCertificateSecurityParameters()
    {
        StaticCertificateSecurityParameters = StaticCertificateSecurityParameters.Default;
    }
    private bool ShouldSerializeStaticCertificateSecurityParameters()
    {
        return StaticCertificateSecurityParameters != StaticCertificateSecurityParameters.Default;
    }    
    // ReSharper restore UnusedMember.Local
}
