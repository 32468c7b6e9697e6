#nullable enable

using System;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;

namespace BriviNex.EasyOpc.UA.Application;

#if LANG_JAPANESE
/// <event_data locid="UACertificatesChangedEventNS.UACertificatesChangedEventClass.UACertificatesChangedEventArgsClass">
/// Provides data for the <see cref="IEasyUAClientServerApplication.CertificatesChanged"/> event.
/// </event_data>
#else
/// <event_data locid="UACertificatesChangedEventNS.UACertificatesChangedEventClass.UACertificatesChangedEventArgsClass">
/// Provides data for the <see cref="IEasyUAClientServerApplication.CertificatesChanged"/> event.
/// </event_data>
#endif
[System.ComponentModel.Description("Provides data for the IEasyUAClientServerApplication.CertificatesChanged event.")]
[System.ComponentModel.DisplayName("OPC-UA Certificates Changed Event Arguments")]
[BaseLib.Annotations.Designable]
[System.Runtime.InteropServices.Guid("D349FE6B-287F-4D7F-A515-099FF3C1F268")]
#if !UAWRAPPERS && !UAWRAPPERSSERVER && !UAWRAPPERSCLIENT && !UAWRAPPERSCLIENTMT
[System.Runtime.InteropServices.ComVisible(true)]
#endif
[System.CLSCompliant(true)]
[System.Diagnostics.CodeAnalysis.SuppressMessage("Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Event",
    Justification = "Event belongs to the name.")]
[System.Runtime.InteropServices.ComDefaultInterface(typeof(EasyOpc.UA.Application.ComTypes._UACertificatesChangedEventArgs))]
[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
[System.Serializable]
[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
#if !UAWRAPPERS && !UAWRAPPERSSERVER && !UAWRAPPERSCLIENT && !UAWRAPPERSCLIENTMT && !EASYOPC_NOTESTERS
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib")]
[BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
#endif
public partial class UACertificatesChangedEventArgs : EventArgs,
    EasyOpc.UA.Application.ComTypes._UACertificatesChangedEventArgs,
    System.ICloneable, System.Runtime.Serialization.ISerializable
{
    #region Constructor(s)

    /// <summary>
    /// Creates and returns an instance of the <see cref="UACertificatesChangedEventArgs"/> class.
    /// </summary>
    public UACertificatesChangedEventArgs()
    :
        this(new BaseLib.Collections.Specialized.StringSet(),
            false,
            new BaseLib.Collections.Specialized.StringSet())
    {
    }

    /// <summary>
    /// Creates and returns an instance of the <see cref="UACertificatesChangedEventArgs"/> class.
    /// </summary>
    /// <param name="ownCertificatesChangedSubIdSet">
    /// The set of sub-ids of own certificates that have changed.
    /// </param>
    /// <param name="trustListsChanged">
    /// Indicates whether the certificates or CRLs in the trust lists have changed.
    /// </param>
    /// <param name="privateKeyPasswordChangedSubIdSet">
    /// The set of sub-ids of private keys for which the password has changed.
    /// </param>
    public UACertificatesChangedEventArgs([JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemNotNull] BaseLib.Collections.Specialized.StringSet ownCertificatesChangedSubIdSet,
        bool trustListsChanged,
        [JetBrains.Annotations.NotNull, JetBrains.Annotations.ItemNotNull] BaseLib.Collections.Specialized.StringSet privateKeyPasswordChangedSubIdSet)
    {
        BaseLib.Diagnostics.Always.RequiresAllNotNull(ownCertificatesChangedSubIdSet,
            nameof(ownCertificatesChangedSubIdSet));
        BaseLib.Diagnostics.Always.RequiresAllNotNull(privateKeyPasswordChangedSubIdSet,
            nameof(privateKeyPasswordChangedSubIdSet));

        this._ownCertificatesChangedSubIdSet = ownCertificatesChangedSubIdSet;
        this._privateKeyPasswordChangedSubIdSet = privateKeyPasswordChangedSubIdSet;
        this.TrustListsChanged = trustListsChanged;
    }

    /// <summary>
    /// Creates and returns an instance of the <see cref="UACertificatesChangedEventArgs"/> class.
    /// </summary>
    /// <param name="other">
    /// The other <see cref="UACertificatesChangedEventArgs"/> instance that this instance is cloned from.
    /// </param>
    public UACertificatesChangedEventArgs([JetBrains.Annotations.NotNull] UACertificatesChangedEventArgs other)
    :
        this(new BaseLib.Collections.Specialized.StringSet(BaseLib.Diagnostics.Always.PassThroughNonNull(other,
            nameof(other)).OwnCertificatesChangedSubIdSet),
        other.TrustListsChanged,
        new BaseLib.Collections.Specialized.StringSet(BaseLib.Diagnostics.Always.PassThroughNonNull(other,
            nameof(other)).PrivateKeyPasswordChangedSubIdSet))
    {
    }

    /// <summary>
    /// Creates and returns an instance of the <see cref="UACertificatesChangedEventArgs"/> class from serialized data.
    /// </summary>
    /// <param name="info">
    /// The serialization information.
    /// </param>
    /// <param name="context">
    /// The streaming context.
    /// </param>
    protected UACertificatesChangedEventArgs([JetBrains.Annotations.NotNull] System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    {
        BaseLib.Diagnostics.Always.RequiresNotNull(info);

        this._ownCertificatesChangedSubIdSet =
            info.GetObjectNotNull<BaseLib.Collections.Specialized.StringSet>(nameof(OwnCertificatesChangedSubIdSet));
        this._privateKeyPasswordChangedSubIdSet =
            info.GetObjectNotNull<BaseLib.Collections.Specialized.StringSet>(nameof(PrivateKeyPasswordChangedSubIdSet));
        this.TrustListsChanged = info.GetBoolean(nameof(TrustListsChanged));
    }

    #endregion

    #region Operators

    //
    // Note: In general, it is unsafe to define these for mutable types, but we follow the rule
    // "that two objects that are equal must have the same hash code", which seems to pacify both BaseObject
    // design and System.Collections design. That is, the hash code changes with the semantic value and consequent
    // equality of an object. Similar logic applies to the implementation of Equals() method.
    //

    /// <summary>
    /// Determines whether two specified object have the same value.
    /// </summary>
    /// <param name="left">First object.</param>
    /// <param name="right">Second object.</param>
    /// <returns>
    /// A Boolean value indicating whether the value of two objects are equal.
    /// </returns>
    public static bool operator ==(UACertificatesChangedEventArgs? left,
        UACertificatesChangedEventArgs? right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Determines whether two specified object have different values.
    /// </summary>
    /// <param name="left">First object.</param>
    /// <param name="right">Second object.</param>
    /// <returns>
    /// A Boolean value indicating whether the value of two objects are not equal.
    /// </returns>
    public static bool operator !=(UACertificatesChangedEventArgs? left,
        UACertificatesChangedEventArgs? right)
    {
        return !Equals(left, right);
    }

    #endregion

    #region Public Properties

    #region OwnCertificatesChangedSubIdSet

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    [JetBrains.Annotations.ItemNotNull]
    private BaseLib.Collections.Specialized.StringSet _ownCertificatesChangedSubIdSet;

    /// <summary>
    /// Gets or sets the set of sub-ids of own certificates that have changed.
    /// </summary>
    /// <value>
    /// The set of certificate sub-ids.
    /// </value>
    [BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    [System.ComponentModel.Description("The set of sub-ids of own certificates that have changed.")]
    [System.ComponentModel.DisplayName("Own Certificates Changed Sub-Ids")]
    [JetBrains.Annotations.ItemNotNull]
    public BaseLib.Collections.Specialized.StringSet OwnCertificatesChangedSubIdSet
    {
        get => this._ownCertificatesChangedSubIdSet;
        set => this._ownCertificatesChangedSubIdSet = BaseLib.Diagnostics.Always.PassThroughAllNonNull(value);
    }

    #endregion

    #region PrivateKeyPasswordChangedSubIdSet

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    [JetBrains.Annotations.NotNull]
    [JetBrains.Annotations.ItemNotNull]
    private BaseLib.Collections.Specialized.StringSet _privateKeyPasswordChangedSubIdSet;

    /// <summary>
    /// Gets or sets the set of sub-ids of private keys for which the password has changed.
    /// </summary>
    /// <value>
    /// The set of private key sub-ids.
    /// </value>
    [BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    [System.ComponentModel.Description("The set of sub-ids of private keys for which the password has changed.")]
    [System.ComponentModel.DisplayName("Private Key Password Changed Sub-Ids")]
    [JetBrains.Annotations.ItemNotNull]
    public BaseLib.Collections.Specialized.StringSet PrivateKeyPasswordChangedSubIdSet
    {
        get => this._privateKeyPasswordChangedSubIdSet;
        set => this._privateKeyPasswordChangedSubIdSet = BaseLib.Diagnostics.Always.PassThroughAllNonNull(value);
    }

    #endregion

    #region TrustListsChanged

    /// <summary>
    /// Gets or sets whether the certificates or CRLs in the trust lists have changed.
    /// </summary>
    /// <value>
    /// Whether the certificates or CRLs in the trust lists have changed.
    /// </value>
    [System.ComponentModel.DefaultValue(false)]
    [System.ComponentModel.Description("Indicates whether the certificates or CRLs in the trust lists have changed.")]
    [System.ComponentModel.DisplayName("Trust Lists Changed")]
    public bool TrustListsChanged { get; set; }

    #endregion

    #region IsEmpty Property

    /// <summary>
    /// Gets whether the instance represents no changes.
    /// </summary>
    /// <value>
    /// Whether the instance represents no changes.
    /// </value>
    [System.ComponentModel.DefaultValue(true)]
    [System.ComponentModel.Description("Indicates whether the event arguments represent no changes (all collections are empty and trust lists have not changed).")]
    [System.ComponentModel.DisplayName("Is Empty")]
    public bool IsEmpty =>
        (this.OwnCertificatesChangedSubIdSet.Count == 0) &&
        !this.TrustListsChanged &&
        (this.PrivateKeyPasswordChangedSubIdSet.Count == 0);

    #endregion

    #endregion

    #region Overrides of Object

    /// <summary>
    /// Determines whether the specified object is equal to this instance.
    /// </summary>
    /// <param name="obj">
    /// The object to compare with this instance.
    /// </param>
    /// <returns>
    /// <b>true</b> if the specified object is equal to this instance; otherwise, <b>false</b>.
    /// </returns>
    /// <remarks>
    /// This method determines equality by comparing all publically visible properties
    /// of the instance.
    /// </remarks>
    [JetBrains.Annotations.MustUseReturnValue]
    public override bool Equals(object? obj)
    {
        if (obj == null)
            return false;

        if (ReferenceEquals(this, obj))
            return true;

        if (obj.GetType() != this.GetType())
            return false;

        return this.Equals((UACertificatesChangedEventArgs)obj);
    }

    /// <summary>
    /// Returns a hash code for this instance.
    /// </summary>
    /// <returns>
    /// A hash code for this instance, suitable for use in hashing algorithms and data structures
    /// such as a hash table.
    /// </returns>
    /// <remarks>
    /// This method returns a hash code by combining the hash codes of all publically visible
    /// properties of the instance.
    /// </remarks>
    [JetBrains.Annotations.MustUseReturnValue]
    public override int GetHashCode()
    {
        return HashCode.Combine(
            this._ownCertificatesChangedSubIdSet,
            this._privateKeyPasswordChangedSubIdSet,
            this.TrustListsChanged);
    }

    #endregion

    #region Public Methods

    #region Merge() Method

    /// <summary>
    /// Merges other <see cref="UACertificatesChangedEventArgs"/> instance into this one.
    /// </summary>
    /// <param name="other">
    /// Other <see cref="UACertificatesChangedEventArgs"/> instance that will be merged into this one.
    /// </param>
    public void Merge([JetBrains.Annotations.NotNull] UACertificatesChangedEventArgs other)
    {
        BaseLib.Diagnostics.Always.RequiresNotNull(other);

        this.OwnCertificatesChangedSubIdSet.UnionWith(other.OwnCertificatesChangedSubIdSet);
        this.PrivateKeyPasswordChangedSubIdSet.UnionWith(other.PrivateKeyPasswordChangedSubIdSet);
        this.TrustListsChanged |= other.TrustListsChanged;
    }

    #endregion

    #region ToString() Method

    /// <summary>
    /// Returns a string that represents the current object.
    /// </summary>
    /// <returns>
    /// A string that represents the current object.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    public override string ToString()
    {
        return $"Own certificate sub-ids: {this.OwnCertificatesChangedSubIdSet.Count}, trust lists: {this.TrustListsChanged.ToYesOrNoString()}, private key password sub-ids: {this.PrivateKeyPasswordChangedSubIdSet.Count}";
    }

    #endregion

    #region ICloneable.Clone() Method

    /// <summary>
    /// Returns a deep copy (clone) of the <see cref="UACertificatesChangedEventArgs"/>.
    /// </summary>
    /// <returns>
    /// A deep copy (clone) of the <see cref="UACertificatesChangedEventArgs"/>.
    /// </returns>
    public virtual object Clone()
    {
        return DeepClone();
    }

    #endregion

    #region ISerializable.GetObjectData() Method

    public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    {
        BaseLib.Diagnostics.Always.RequiresNotNull(info);

        info.AddValue(nameof(OwnCertificatesChangedSubIdSet), this.OwnCertificatesChangedSubIdSet);
        info.AddValue(nameof(PrivateKeyPasswordChangedSubIdSet), this.PrivateKeyPasswordChangedSubIdSet);
        info.AddValue(nameof(TrustListsChanged), this.TrustListsChanged);
    }

    #endregion

    #endregion

    #region Protected Methods

    #region Equals() Method

    /// <summary>
    /// Determines whether the specified <see cref="UACertificatesChangedEventArgs"/> instance equals to this object.
    /// </summary>
    /// <param name="other">
    /// The <see cref="UACertificatesChangedEventArgs"/> instance to compare with this object.
    /// </param>
    /// <returns>
    /// True if the specified <see cref="UACertificatesChangedEventArgs"/> instance equals to this object; otherwise, false.
    /// </returns>
    /// <remarks>
    /// This is a value-oriented equality method, it checks equality by comparing the content of this instance
    /// with the other instance. (For reference comparison, use ReferenceEquals() instead.)
    /// This method will be further used in variety of equality scenarios, most notably in <see cref="object.Equals(object)"/>,
    /// <see cref="object.GetHashCode"/> == operator, or
    /// by the collection class that have <see cref="UACertificatesChangedEventArgs"/> among its type parameters.
    /// <para>
    /// The code contract assumes a mutable object without added thread safety. If the object of this class is mutable
    /// in the basic equality aspects (ways that destabilizes its <see cref="GetHashCode"/>), use a derived class for that.
    /// If the object of this class is mutable but stable in its basic equality aspects, use a "non-virtualized externalized
    /// Equals technique" or a "composition technique for separate virtualized object equality implementation".
    /// </para>
    /// </remarks>
    protected bool Equals([JetBrains.Annotations.NotNull] UACertificatesChangedEventArgs other)
    {
        BaseLib.Diagnostics.Always.RequiresNotNull(other);

        return this._ownCertificatesChangedSubIdSet.SetEquals(other._ownCertificatesChangedSubIdSet) &&
            this._privateKeyPasswordChangedSubIdSet.SetEquals(other._privateKeyPasswordChangedSubIdSet) &&
            (this.TrustListsChanged == other.TrustListsChanged);
    }

    #endregion

    #region DeepClone() Method

    /// <summary>
    /// Returns a deep copy (clone) of the <see cref="UACertificatesChangedEventArgs"/>.
    /// </summary>
    /// <returns>
    /// A deep copy (clone) of the <see cref="UACertificatesChangedEventArgs"/>.
    /// </returns>
    [JetBrains.Annotations.NotNull]
    private UACertificatesChangedEventArgs DeepClone()
    {
        return new UACertificatesChangedEventArgs(this);
    }

    #endregion

    #endregion

    #region Private Methods

    #region ObjectInvariant() Method

    [JetBrains.Annotations.UsedImplicitly]
    private void ObjectInvariant()
    {
        BaseLib.Diagnostics.Check.InvariantAllNotNull(this._ownCertificatesChangedSubIdSet, nameof(_ownCertificatesChangedSubIdSet));
        BaseLib.Diagnostics.Check.InvariantAllNotNull(this._privateKeyPasswordChangedSubIdSet, nameof(_privateKeyPasswordChangedSubIdSet));
    }

    #endregion

    #region OwnCertificatesChangedSubIdSet Property Routines

    private void ResetOwnCertificatesChangedSubIdSet()
    {
        this.OwnCertificatesChangedSubIdSet.Clear();
    }

    private bool ShouldSerializeOwnCertificatesChangedSubIdSet()
    {
        return this.OwnCertificatesChangedSubIdSet.Count > 0;
    }

    #endregion

    #region PrivateKeyPasswordChangedSubIdSet Properties

    private void ResetPrivateKeyPasswordChangedSubIdSet()
    {
        this.PrivateKeyPasswordChangedSubIdSet.Clear();
    }

    private bool ShouldSerializePrivateKeyPasswordChangedSubIdSet()
    {
        return this.PrivateKeyPasswordChangedSubIdSet.Count > 0;
    }

    #endregion

    #endregion
}
