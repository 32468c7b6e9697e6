using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using System.Runtime.Versioning;

namespace BriviNex.BaseLib.Security.Cryptography.PkiCertificates;

/// <summary>
/// Represents a chain-building engine for PKI certificates.
/// </summary>
[CLSCompliant(true)]
[ComVisible(true)]
[Guid("93EE37E3-D098-458F-9E43-2A59AEC53899")]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(ComTypes._PkiChain))]
[Description("Represents a chain-building engine for PKI certificates.")]
[Designable(false)]
[DisplayName("PKI Chain")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[Serializable]
public class PkiChain : X509Chain, ComTypes._PkiChain
{
    #region Constructors and destructor

    /// <summary>
    /// Initializes a new instance of the <see cref="PkiChain" /> class.
    /// </summary>
    [SecurityCritical]
    public PkiChain()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PkiChain"/> class, using the specified trust mode.
    /// </summary>
    /// <param name="useMachineContext">
    /// <b>true</b> to use the machine certificate store,
    /// <b>false</b> to use the current user certificate store.
    /// </param>
    [SecurityCritical]
    public PkiChain(bool useMachineContext)
        : base(useMachineContext)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="PkiChain"/> class using the X509Chain copy
    /// constructor with the specified X509Chain object that specifies a
    /// pre-existing certificate chain context.
    /// </summary>
    /// <param name="x509Chain">The chain context to copy.</param>
    [SecurityCritical]
    [SupportedOSPlatform("windows")]
    public PkiChain([NotNull] X509Chain x509Chain)
        : base(Always.PassThroughNonNull(x509Chain, nameof(x509Chain)).ChainContext)
    {
    }

    #endregion

    #region Operators

    /// <summary>
    /// Indicates whether left object is equal to right object.
    /// </summary>
    /// <param name="left">Left object.</param>
    /// <param name="right">Right object.</param>
    /// <returns>Result of comparison.</returns>
    /// <remarks>
    /// Two objects are considered equal when they are of the same type
    /// and have same contents.
    /// </remarks>
    public static bool operator ==([CanBeNull] PkiChain left, [CanBeNull] PkiChain right)
    {
        // Static object.Equals returns true when both are null and false when only one is.
        // Otherwise it calls the virtual Equals below.
        return Equals(left, right);
    }

    /// <summary>
    /// Indicates whether left object is different than right object.
    /// </summary>
    /// <param name="left">Left object.</param>
    /// <param name="right">Right object.</param>
    /// <returns>Result of comparison.</returns>
    /// <remarks>
    /// Two objects are considered equal when they are of the same type
    /// and have same contents.
    /// </remarks>
    public static bool operator !=([CanBeNull] PkiChain left, [CanBeNull] PkiChain right)
    {
        // This is the exact negation of ==, so the two operators never disagree.
        return !Equals(left, right);
    }

    #endregion

    #region Overridable methods

    /// <summary>
    /// Indicates whether this instance is equal to another object.
    /// </summary>
    /// <param name="obj">The object to compare to this instance.</param>
    /// <returns>
    /// 	<b>true</b> if the parameter and the current instance represent the same contents and are of the same type;
    /// otherwise, <b>false</b>.
    /// </returns>
    /// <remarks>
    /// Two objects of different types are not considered equal.
    /// </remarks>
    [MustUseReturnValue]
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            // this is not null, by definition
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // The runtime types must match exactly, so a subclass instance never equals a plain
        // PkiChain.
        if (obj.GetType() != this.GetType())
        {
            return false;
        }

        // This cast cannot fail, because the type check above guarantees obj has this instance's
        // type.
        return Equals((PkiChain) obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>Hash code.</returns>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // Any two chains of the same type compare equal, so they must all share one hash. A
        // constant keeps the Equals and GetHashCode contract.
        return 0;
    }

    #endregion

    #region ComTypes._PkiChain Interface

    /// <summary>
    /// Hidden from debugger views because it only repeats ToString.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    string ComTypes._PkiChain.DisplayString => ToString();

    #endregion

    #region Internal and private methods

    /// <summary>
    /// Indicates whether this object is equal to other object.
    /// </summary>
    /// <param name="other">Other object.</param>
    /// <returns>Result of comparison.</returns>
    protected bool Equals([NotNull] PkiChain other)
    {
        // Null throws here instead of counting as unequal. The public Equals filters null before
        // calling this.
        Always.RequiresNotNull(other, nameof(other));

        // No per-instance state takes part in the comparison, so reaching this line means equal.
        return true;
    }

    #endregion

    #region Implementation of _PkiChain

    /// <summary>
    /// Gets the type.
    /// </summary>
    /// <returns>
    /// The <see cref="T:System.Type"/> instance.
    /// </returns>
    Type ComTypes._PkiChain.GetType()
    {
        // Explicit interface members cannot be called by simple name, so this binds to
        // object.GetType and does not recurse.
        return GetType();
    }
    #endregion
}
