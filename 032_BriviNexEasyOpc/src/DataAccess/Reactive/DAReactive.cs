using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Serialization;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Xml;
using JetBrains.Annotations;

namespace BriviNex.EasyOpc.DataAccess.Reactive
{

#region DAReactive

/// <summary>
/// A base class for OPC Data Access reactive components.
/// </summary>
[Serializable]
[ComVisible(false)]
[Designable]
[TypeConverter(typeof(ExpandableObjectConverter))]
// ReSharper disable InconsistentNaming
[InheritTesters(false)]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.CopyCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ICloneableTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.InvalidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.PropertyBehaviorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.ValidValueDataMemberTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[LicenseProvider(typeof(EasyOpcLicenseProvider))]
[Instances("BriviNex.EasyOpcFactory.DataAccess.Reactive.DAReactiveInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class DAReactive : BaseLib.Info
{
#region Construction

    // Every instance built this way copies the static default selector as it is at construction
    // time, through the ClientSelector setter, so later changes to DefaultClientSelector do not
    // reach instances that already exist.
    internal DAReactive() : this(DefaultClientSelector)
    {
    }

    // The setter is virtual only in the sense flagged by the analyzer; it runs before any derived
    // constructor body, so derived fields are not yet assigned when it executes.
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    internal DAReactive([NotNull] EasyDAClientSelector clientSelector)
    {
        ContractUtils.RequiresNotNull(clientSelector, "clientSelector");

        // Goes through the property setter, which stores a deep clone, so the caller can go on
        // changing its selector without affecting this component.
        ClientSelector = clientSelector;
    }

    /// <exception cref="ArgumentNullException"><paramref name="reactive" /> is a null reference (Nothing in Visual Basic).</exception>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    internal DAReactive([NotNull] DAReactive reactive) : this(new EasyDAClientSelector(reactive.ClientSelector))
    {
        // The null check runs only after the chained constructor has already read
        // reactive.ClientSelector, so a null argument fails there first rather than here.
        ContractUtils.RequiresNotNull(reactive, "reactive");
    }

    /// <exception cref="ArgumentNullException"><paramref name="info" /> is a null reference (<c>Nothing</c> in Visual Basic).</exception>
    /// <exception cref="SerializationException">The class name is a null reference (<c>Nothing</c> in Visual Basic) or <c>HResult</c> is zero (0).</exception>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected DAReactive([NotNull] SerializationInfo info, StreamingContext context) : base(info, context)
    {
        // The base state is restored first, then the ClientSelector value written by
        // GetObjectData is read back in this constructor.
        ContractUtils.RequiresNotNull(info, "info");
        ClientSelector = (EasyDAClientSelector) info.GetValue("ClientSelector", typeof(EasyDAClientSelector));
    }

    #region Class Invariant

    /// <summary>
    /// Defines invariant conditions for the class.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private static void ClassInvariant()
    {
        // Holds because the field initializer always assigns it and the setter rejects null.
        Contract.Invariant(_defaultClientSelector != null);
    }

    #endregion

    #endregion

#region Public Static Properties

    /// <summary>
    /// Gets or sets the default client selector used by all newly constructed instances of the component.
    /// </summary>
    /// <value>
    /// A client selector. The default value is client selector that selects client with the default server type,
    /// while not permitting pick-up of an existing client.
    /// </value>
    /// <exception cref="ArgumentNullException">When setting, <paramref name="value" /> is a null reference (Nothing in Visual Basic).</exception>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [NotNull]
    public static EasyDAClientSelector DefaultClientSelector
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientSelector>();
            return _defaultClientSelector;
        }
        set
        {
            ContractUtils.RequiresNotNull(value, "value");
            // A clone is stored so that later changes to the caller's object cannot alter the
            // default seen by new instances.
            _defaultClientSelector = value.DeepClone();
        }
    }

#endregion

#region Public Static Operators

    /// <summary>
    /// Returns a <see cref="Boolean" /> that indicates whether the values of two <see cref="DAReactive" /> objects are equal.
    /// </summary>
    /// <param name="left">An object to the left of the equality operator.</param>
    /// <param name="right">An object to the right of the equality operator.</param>
    /// <returns>
    /// <b>true</b> if all corresponding elements of <paramref name="left" /> and <paramref name="right" /> are equal; otherwise, <b>false</b>.
    /// </returns>
    public static bool operator ==([CanBeNull] DAReactive left, [CanBeNull] DAReactive right)
    {
        // Goes to the static object.Equals, which handles nulls and identity and then calls the
        // virtual Equals(object), so two nulls compare equal and one null compares unequal.
        return Equals(left, right);
    }

    /// <summary>
    /// Indicates whether the values of two specified <see cref="DAReactive" /> objects are not equal.
    /// </summary>
    /// <param name="left">An object to the left of the equality operator.</param>
    /// <param name="right">An object to the right of the equality operator.</param>
    /// <returns>
    /// <b>true</b> if left and right are not equal; otherwise, <b>false</b>.
    /// </returns>
    public static bool operator !=([CanBeNull] DAReactive left, [CanBeNull] DAReactive right)
    {
        return (!Equals(left, right));
    }

#endregion

#region Public Properties

    /// <summary>
    /// The selector of the client object that is used for OPC Data Access operations.
    /// </summary>
    /// <value>
    /// A client selector. Default value is client selector that selects client with the <see cref="DefaultClientSelector" />.
    /// </value>
    /// <exception cref="ArgumentNullException">When setting, <paramref name="value" /> is a null reference (Nothing in Visual Basic).</exception>
    [Description("The selector of the client object that is used for OPC Data Access operations.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    [NotNull]
    public EasyDAClientSelector ClientSelector
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<EasyDAClientSelector>();
            return _clientSelector;
        }
        set
        {
            ContractUtils.RequiresNotNull(value, "value");
            // The setter clones, so the selector held is never shared with the caller or with
            // DefaultClientSelector.
            _clientSelector = value.DeepClone();
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private EasyDAClientSelector _clientSelector;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static EasyDAClientSelector _defaultClientSelector = new EasyDAClientSelector(typeof(DAReactive).FullName ?? "");

#endregion

#region Public Methods

    /// <summary>
    /// Determines whether the specified <see cref="System.Object" /> instances are the same type and represent the same value.
    /// </summary>
    /// <param name="obj">Another object to compare to.</param>
    /// <returns>
    /// <b>true</b> if <paramref name="obj" /> is the same type and represents the same value as this object; otherwise, <b>false</b>.
    /// </returns>
    public override bool Equals([CanBeNull] object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires an exact runtime type match, so a base instance never equals a derived one even
        // if their selectors match.
        if (obj.GetType() != GetType())
            return false;
        return Equals((DAReactive) obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    /// <returns>
    /// A 32-bit signed integer that is the hash code for this instance.
    /// </returns>
    public override int GetHashCode()
    {
        // Kept consistent with Equals(DAReactive), which compares only the selector.
        return ClientSelector.GetHashCode();
    }

    /// <summary>
    /// Returns a copy of the object.
    /// </summary>
    /// <returns>
    /// A copy of the object.
    /// </returns>
    public override object Clone()
    {
        // The copy is always exactly DAReactive; derived classes override Clone to keep their own
        // type.
        return DeepClone();
    }

    /// <exception cref="ArgumentNullException"><paramref name="info" /> is a null reference (Nothing in Visual Basic).</exception>
    [SecurityCritical]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, "info");

        base.GetObjectData(info, context);
        // Stored under the key "ClientSelector"; renaming it breaks data written by earlier
        // serialization.
        info.AddValue("ClientSelector", ClientSelector);
    }

    /// <summary>
    /// Returns a client object after an operation so it can be reused again.
    /// </summary>
    /// <param name="client">The client object to be returned.</param>
    /// <remarks>
    /// This method should be called exactly once for each client that has been obtained by
    /// calling <see cref="ObtainClient" />.
    /// </remarks>
    [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    protected internal void ReturnClient([NotNull] EasyDAClient client)
    {
        ContractUtils.RequiresNotNull(client, "client");

        // Pair each call with exactly one ObtainClient; returning the same client twice or
        // returning a foreign client is not guarded against here.
        ClientFactory.ReturnClient(client);
    }

    /// <exception cref="ArgumentNullException"><paramref name="other" /> is a null reference (Nothing in Visual Basic).</exception>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    protected bool Equals([NotNull] DAReactive other)
    {
        ContractUtils.RequiresNotNull(other, "other");

        return ClientSelector.Equals(other.ClientSelector);
    }

    /// <summary>
    /// Obtains a client object, so that an operation can be executed using this client.
    /// </summary>
    /// <returns>
    /// A new OPC client; may never be a null reference (Nothing in Visual Basic).
    /// </returns>
    /// <remarks>
    /// Remember to call <see cref="ReturnClient" /> after the client is not needed anymore.
    /// </remarks>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    protected EasyDAClient ObtainClient()
    {
        ContractUtils.EnsuresNotNullResult<EasyDAClient>();
        // The factory decides whether to create or reuse a client according to the selector.
        EasyDAClient client = ClientFactory.ObtainClient(ClientSelector);
        return client;
    }

    /// <exception cref="ArgumentNullException"><paramref name="reader" /> is a null reference (Nothing in Visual Basic).</exception>
    /// <exception cref="InvalidOperationException">The next contents to be read are not a valid element, or the current node changed after calling this method, or the end of the stream was reached.</exception>
    /// <exception cref="FormatException">The format of the inner text or attribute value is not a valid representation of the target type.</exception>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void ReadXmlElement(XmlReader reader)
    {
        NoContract.RequiresNotNull(reader, "reader");

        base.ReadXmlElement(reader);
        // When the element is absent the default selector is used, mirroring WriteXmlElement,
        // which omits the element when it equals the default. The order must match the write
        // order: base first, then ClientSelector.
        ClientSelector = reader.DeserializeWithDefault<EasyDAClientSelector>("ClientSelector", XmlNs, DefaultClientSelector);
    }

    /// <exception cref="ArgumentNullException"><paramref name="writer" /> is a null reference (Nothing in Visual Basic).</exception>
    /// <exception cref="InvalidOperationException">Initialization of a derived class XmlSerializer failed.</exception>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void WriteXmlElement(XmlWriter writer)
    {
        NoContract.RequiresNotNull(writer, "writer");

        base.WriteXmlElement(writer);
        // Nothing is written when the value equals DefaultClientSelector, so a document read back
        // after the default changes takes the new default.
        writer.SerializeWithDefault("ClientSelector", XmlNs, ClientSelector, DefaultClientSelector);
    }

#endregion

#region Private Methods

    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            // The runtime type name serves as namespace, so a derived type reads and writes under
            // its own namespace and cannot read XML produced by another type.
            return GetType().FullName ?? "";
        }
    }

    [NotNull]
    private DAReactive DeepClone()
    {
        ContractUtils.EnsuresNotNullResult<DAReactive>();
        // The copy constructor clones the selector, so the copy is independent of this instance.
        return new DAReactive(this);
    }

    #region Class Invariant

    /// <summary>
    /// Defines invariant conditions for the object.
    /// </summary>
    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(_clientSelector != null);
    }

    #endregion

    private void ResetClientSelector()
    {
        // Reset assigns a clone of the current default, not a shared reference.
        ClientSelector = DefaultClientSelector;
    }

    private bool ShouldSerializeClientSelector()
    {
        // Uses the overloaded != and so value equality, not reference identity.
        return ClientSelector != DefaultClientSelector;
    }
#endregion

}

#endregion

/// <summary>
/// Empty holder type for namespace documentation.
/// </summary>
internal class NamespaceDoc
{
}

}
