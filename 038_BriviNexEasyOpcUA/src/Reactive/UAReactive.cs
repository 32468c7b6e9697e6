/*
 * Base for reactive OPC UA components that hold a selector for the EasyUAClient they use, plus a
 * static default selector that new instances start from. Derived types get a client through
 * ObtainClient and give it back through ReturnClient. Per its docs, ObtainClient throws a
 * licensing exception when the selection is empty. Hashing depends only on the selector. The
 * selector is stored in binary serialization as the "ClientSelector" entry. It is also stored in
 * XML, where DefaultClientSelector is the default both when reading and when writing.
 */
#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.Runtime.Serialization;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComponentModel;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.NetFxEx;
using BriviNex.BaseLib.ObjectModel;
using BriviNex.BaseLib.Xml;

namespace BriviNex.EasyOpc.UA.Reactive
{

#region Class UAReactive

// The Tester attributes list the behaviors the type is tested against: serialization round trips,
// copy construction, equality, cloning and property validation.
[Serializable]
[System.Runtime.InteropServices.ComVisible(false)]
[Designable]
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
[Instances("BriviNex.EasyOpcFactory.UA.Reactive.UAReactiveInstances, BriviNex.EasyOpcFactory, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
[System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Interoperability", "CX1417:ComVisibilityFromInterface")]
[TypeConverter(typeof(ExpandableObjectConverter))]
[LicenseProvider(typeof(EasyOpcLicenseProvider))]
public class UAReactive : Info
{
    // Shared by all instances and built from the type's full name. Type.FullName can be null in
    // the reflection API, so the ?? keeps the argument non-null, as ClassInvariant requires.
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static EasyUAClientSelector _defaultClientSelector = new EasyUAClientSelector(typeof(UAReactive).FullName ?? "");

    // The per-instance selector. ObjectInvariant requires it to be non-null.
    [NotNull]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private EasyUAClientSelector _clientSelector;

    // constructors

    internal UAReactive() : this(DefaultClientSelector) { }

    // Rejects a null selector. The parameterless constructor chains here with
    // DefaultClientSelector.
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    internal UAReactive([NotNull] EasyUAClientSelector clientSelector)
    {
        ContractUtils.RequiresNotNull(clientSelector, "clientSelector");
    }

    // Copy constructor. The chained initializer wraps the source's ClientSelector in a new
    // EasyUAClientSelector, so the copy gets its own selector object. That initializer runs before
    // the null check below.
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    internal UAReactive([NotNull] UAReactive reactive) : this(new EasyUAClientSelector(reactive.ClientSelector))
    {
        ContractUtils.RequiresNotNull(reactive, "reactive");
    }

    // Binary deserialization constructor. The base reads its own entries from info before the
    // check below runs.
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    protected UAReactive([NotNull] SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
        ContractUtils.RequiresNotNull(info, "info");
    }

    // static

    /// <summary>
    /// Gets or sets the default selector of the object that is used for OPC Unified Architecture operations.
    /// </summary>
    /// <value>
    /// The selector of the object that is used for OPC Unified Architecture operations.
    /// </value>
    [NotNull]
    [PropertyBehavior(true)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    public static EasyUAClientSelector DefaultClientSelector
    {
        get
        {
            // Contract only: the getter promises callers a non-null selector.
            ContractUtils.EnsuresNotNullResult<EasyUAClientSelector>();
            return default(EasyUAClientSelector);
        }
        set
        {
            // Rejecting null here matches the InvalidValue(null, ArgumentNullException) attribute
            // on the property.
            ContractUtils.RequiresNotNull(value, "value");
        }
    }

    // operators

    public static bool operator ==([CanBeNull] UAReactive left, [CanBeNull] UAReactive right)
    {
        // object.Equals(left, right) gives true for two nulls and false when only one is null.
        // Otherwise it calls the overridden Equals(object), so a null operand is never
        // dereferenced.
        return Equals(left, right);
    }

    public static bool operator !=([CanBeNull] UAReactive left, [CanBeNull] UAReactive right)
    {
        return !Equals(left, right);
    }

    // invariant

    [ContractInvariantMethod]
    [UsedImplicitly]
    private static void ClassInvariant()
    {
        // Code Contracts invariant for static state: the shared default selector must stay
        // non-null.
        Contract.Invariant(_defaultClientSelector != null);
    }

    // properties

    /// <summary>
    /// Gets or sets the selector of the client object that is used for OPC Unified Architecture operations.
    /// </summary>
    /// <value>
    /// The selector of the client object that is used for OPC Unified Architecture operations.
    /// </value>
    [NotNull]
    [Description("The selector of the client object that is used for OPC Unified Architecture operations.")]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [PropertyBehavior(true)]
    public EasyUAClientSelector ClientSelector
    {
        get
        {
            // The contract promises a non-null result, which the NotNull attribute also
            // advertises.
            ContractUtils.EnsuresNotNullResult<EasyUAClientSelector>();
            return default(EasyUAClientSelector);
        }
        set
        {
            // A null selector is refused, matching the InvalidValue attribute above.
            ContractUtils.RequiresNotNull(value, "value");
        }
    }

    // methods

    public override bool Equals([CanBeNull] object obj)
    {
        // The null and same-reference checks run before the type comparison, so obj.GetType() is
        // never called on null.
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // The runtime types must match exactly, not just be compatible. An instance of a derived
        // class is therefore never equal to a plain UAReactive, and the comparison stays
        // symmetric.
        if (obj.GetType() != GetType())
            return false;
        // The cast cannot fail after the type check. The typed overload then compares the
        // contents.
        return Equals((UAReactive) obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // The hash depends only on ClientSelector, so two instances whose selectors hash alike
            // always collide.
            return ClientSelector.GetHashCode();
        }
    }

    public override object Clone()
    {
        // Clone goes through DeepClone and returns the copy as object to fit the base signature.
        return DeepClone();
    }

    [SecurityCritical]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    public override void GetObjectData([NotNull] SerializationInfo info, StreamingContext context)
    {
        NoContract.RequiresNotNull(info, "info");
        // The base writes its entries first. The selector is then added under the key
        // "ClientSelector", which is the name any reader of this SerializationInfo must use.
        base.GetObjectData(info, context);
        info.AddValue("ClientSelector", ClientSelector);
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic")]
    protected internal void ReturnClient([NotNull] EasyUAClient client)
    {
        // The only check is that the client is not null.
        ContractUtils.RequiresNotNull(client, "client");
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    protected bool Equals([NotNull] UAReactive other)
    {
        // A null other throws here rather than returning false. Equals(object) filters out null
        // before calling this method.
        ContractUtils.RequiresNotNull(other, "other");
        return default(bool);
    }

    /// <summary>
    /// Gets new client instance, according to the current client selection.
    /// </summary>
    /// <returns>
    /// The new instance of <see cref="EasyUAClient"/>.
    /// </returns>
    /// <remarks><para>
    /// If the selection object does not contain a non-empty selection information, a licensing exception is thrown.
    /// </para></remarks>
    [NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
    [Throws(typeof(BriviNex.BaseLib.Licensing.LicensingException))]
    protected EasyUAClient ObtainClient()
    {
        // Contract: the caller always gets a non-null client, or the licensing exception named in
        // the Throws attribute.
        ContractUtils.EnsuresNotNullResult<EasyUAClient>();
        return default(EasyUAClient);
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void ReadXmlElement(System.Xml.XmlReader reader)
    {
        NoContract.RequiresNotNull(reader, "reader");
        // The base elements are read first, in the same order WriteXmlElement writes them. The
        // selector is then read with DefaultClientSelector as its default.
        base.ReadXmlElement(reader);
        ClientSelector = reader.DeserializeWithDefault(nameof(ClientSelector), XmlNs, DefaultClientSelector);
    }

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("BriviNex.Contracts", "CX5100:ArgumentNotNullRequires")]
    protected override void WriteXmlElement(System.Xml.XmlWriter writer)
    {
        NoContract.RequiresNotNull(writer, "writer");
        base.WriteXmlElement(writer);
        // Writes the base elements, then ClientSelector, passing DefaultClientSelector as the
        // default. This is the same value ReadXmlElement uses, so reading and writing share one
        // default.
        writer.SerializeWithDefault(nameof(ClientSelector), XmlNs, ClientSelector, DefaultClientSelector);

    }

    // The XML namespace used for the ClientSelector element by both the reader and the writer. It
    // is non-null by contract.
    [NotNull]
    private string XmlNs
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<string>();
            return default(string);
        }
    }

    [NotNull]
    private UAReactive DeepClone()
    {
        // Contract: the deep copy is never null.
        ContractUtils.EnsuresNotNullResult<UAReactive>();
        return default(UAReactive);
    }

    // invariant

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Code Contracts instance invariant: every instance must keep a non-null selector.
        Contract.Invariant(_clientSelector != null);
    }

    // designer support

    private void ResetClientSelector()
    {
        // The designer finds this method by name and uses it to reset the property to the shared
        // default selector.
        ClientSelector = DefaultClientSelector;
    }

    // The designer finds this method by name. It persists the property only when the selector
    // differs from DefaultClientSelector, as judged by the != operator of EasyUAClientSelector.
    private bool ShouldSerializeClientSelector()
    {
        return ClientSelector != DefaultClientSelector;
    }
}

#endregion
}
