/*
 * Holds a configuration made of three parameter objects (shared, isolated and per instance), each
 * of a type that can be created with new() and cloned, and keeps all three non-null through the
 * constructors and property setters. It plugs into the base Parameters machinery for binary and
 * XML serialization. Each parameter object is written only when it differs from a freshly
 * constructed default, and a fresh default is used when reading finds it absent. Equality and
 * hashing combine the base state with the three parameter objects, the equality operators route
 * through the Equals override, and cloning builds a new configuration through the copy
 * constructor.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Xml;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Runtime.Serialization;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.BaseLib.Xml;
using BriviNex.BaseLib.Xml.Extensions;

namespace BriviNex.BaseLib.Connectivity
{
/// <summary>
/// A configuration based on selector parameters.
/// </summary>
[Serializable]
[CLSCompliant(true)]
[ComVisible(false)]
[Description("A configuration based on selector parameters.")]
[Designable]
[DisplayName("Selector Configuration")]
[Tester("BriviNex.UnitTestLib.Testers.BinarySerializationTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.DataContractSerializationTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultValueDataMemberTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.EqualityOperatorsTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.EquivalenceTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.XamlSerializationTester, BriviNex.UnitTestLib")]
[Tester("BriviNex.UnitTestLib.Testers.XmlSerializationTester, BriviNex.UnitTestLib")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> : Parameters
    where TSharedParameters : class, ICloneable, new()
    where TIsolatedParameters : class, ICloneable, new()
    where TInstanceParameters : class, ICloneable, new()
{

#region Private fields
    /// <summary>
    /// Never null after construction; Equals, GetHashCode and ShouldSerializeInstanceParameters
    /// dereference it without checks.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private TInstanceParameters _instanceParameters;

    /// <summary>
    /// Never null after construction, for the same reason as _instanceParameters.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private TIsolatedParameters _isolatedParameters;

    /// <summary>
    /// Never null after construction, for the same reason as _instanceParameters.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private TSharedParameters _sharedParameters;
#endregion

#region Constructor(s)
    /// <summary>
    /// Default constructor
    /// </summary>
    public SelectorConfiguration()
        : this(Activator.CreateInstance<TSharedParameters>(), Activator.CreateInstance<TIsolatedParameters>(),
            Activator.CreateInstance<TInstanceParameters>())
    {
    }

    /// <summary>
    /// Copy constructor.
    /// </summary>
    public SelectorConfiguration([NotNull] SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> selectorConfiguration)
        : this(ObjectUtilities.Clone<TSharedParameters>(Always.PassThroughNonNull(selectorConfiguration, "selectorConfiguration").SharedParameters),
            ObjectUtilities.Clone<TIsolatedParameters>(Always.PassThroughNonNull(selectorConfiguration, "selectorConfiguration").IsolatedParameters),
            ObjectUtilities.Clone<TInstanceParameters>(Always.PassThroughNonNull(selectorConfiguration, "selectorConfiguration").InstanceParameters))
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public SelectorConfiguration([NotNull] TSharedParameters sharedParameters,
        [NotNull] TIsolatedParameters isolatedParameters, [NotNull] TInstanceParameters instanceParameters)
    {
        // All three arguments are checked before any field is assigned; the default and copy
        // constructors both funnel through here, so they get the same null checks.
        Always.RequiresNotNull(sharedParameters, "sharedParameters");
        Always.RequiresNotNull(isolatedParameters, "isolatedParameters");
        Always.RequiresNotNull(instanceParameters, "instanceParameters");

        _sharedParameters = sharedParameters;
        _isolatedParameters = isolatedParameters;
        _instanceParameters = instanceParameters;
    }

    /// <summary>
    /// Deserialization constructor.
    /// </summary>
    protected SelectorConfiguration([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, "info"), context)
    {
        // Assigns through the property setters, so a null read back under any of these names is
        // rejected as it would be from a caller. The names must match the keys written by
        // GetObjectData.
        SharedParameters = info.GetObjectNotNull<TSharedParameters>("SharedParameters");
        IsolatedParameters = info.GetObjectNotNull<TIsolatedParameters>("IsolatedParameters");
        InstanceParameters = info.GetObjectNotNull<TInstanceParameters>("InstanceParameters");
    }
#endregion

#region Public static properties
    /// <summary>
    /// Gets the default selector configuration.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    public static SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> Default => new();

#endregion

#region Public static methods

    /// <summary>
    /// Calls the static object.Equals: it returns true for the same reference or two nulls, false
    /// when only one side is null, and otherwise calls the Equals override on left.
    /// </summary>
    public static bool operator ==([CanBeNull] SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> left,
        [CanBeNull] SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Same path as ==, negated, so the two operators never agree.
    /// </summary>
    public static bool operator !=([CanBeNull] SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> left,
        [CanBeNull] SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> right)
    {
        return !Equals(left, right);
    }
    #endregion

#region ClassInvariant method
    [UsedImplicitly]
    private static void ClassInvariant()
    {
    }
#endregion

#region Public properties
    /// <summary>
    /// Gets or sets the parameters specific to each selected instance..
    /// </summary>
    [Category("Selector")]
    [DataMember]
    [Description("Parameters specific to each selected instance.")]
    [DisplayName("Instance Parameters")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    public TInstanceParameters InstanceParameters
    {
        get => _instanceParameters;
        set
        {
            // Rejecting null keeps the non-null rule that equality, hashing and XML writing depend
            // on; the deserialization constructor and ReadXmlElement also assign through this
            // setter.
            Always.RequiresNotNull(value, "value");

            _instanceParameters = value;
        }
    }

    /// <summary>
    /// Gets or sets the parameters specific to isolated instances.
    /// </summary>
    [Category("Selector")]
    [DataMember]
    [Description("Parameters specific to isolated instances.")]
    [DisplayName("Isolated Parameters")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    public TIsolatedParameters IsolatedParameters
    {
        get => _isolatedParameters;
        set
        {
            // Same null rule as InstanceParameters.
            Always.RequiresNotNull(value, "value");

            _isolatedParameters = value;
        }
    }

    /// <summary>
    /// Gets or sets the parameters shared among all instances.
    /// </summary>
    [Category("Selector")]
    [DataMember]
    [Description("Parameters shared among all instances.")]
    [DisplayName("Shared Parameters")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    [PropertyBehavior(true)]
    [RefreshProperties(RefreshProperties.All)]
    public TSharedParameters SharedParameters
    {
        get => _sharedParameters;
        set
        {
            // Same null rule as InstanceParameters.
            Always.RequiresNotNull(value, "value");

            _sharedParameters = value;
        }
    }
#endregion

#region Public methods
    [SuppressMessage("Microsoft.Usage", "CA2231:OverloadOperatorEqualsOnOverridingValueTypeEquals")]
    public override bool Equals([CanBeNull] object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Requires an exact runtime type match, so a derived-class instance never equals a base
        // instance even when all three parameter objects match.
        if (obj.GetType() != GetType()) return false;
        return Equals((SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters>)obj);
    }

    public override int GetHashCode()
    {
        // The unchecked block lets the multiply-and-XOR chain wrap on overflow instead of throwing
        // in a checked context. Each step multiplies the running value by 397 and XORs in the next
        // part, so swapping the Shared and Isolated hashes generally changes the result. Equal
        // objects hash equally as long as each parameter type's GetHashCode agrees with its
        // Equals.
        unchecked
        {
            var result = base.GetHashCode();
            result = (result*397) ^ SharedParameters.GetHashCode();
            result = (result*397) ^ IsolatedParameters.GetHashCode();
            result = (result*397) ^ InstanceParameters.GetHashCode();
            return result;
        }
    }

    public override object Clone()
    {
        // Returns the result of the copy constructor, which passes each parameter object through
        // ObjectUtilities.Clone before storing it.
        return DeepClone();
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, "info");

        base.GetObjectData(info, context);
        // The deserialization constructor looks the values up by key, so the order of these calls
        // does not matter, but the names do.
        info.AddValue("SharedParameters", SharedParameters);
        info.AddValue("InstanceParameters", InstanceParameters);
        info.AddValue("IsolatedParameters", IsolatedParameters);
    }
    #endregion

#region Protected methods
    protected bool Equals([NotNull] SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> other)
    {
        // The object override reaches this only after its null and exact-type checks, so this
        // guard matters only for direct calls from derived classes.
        Always.RequiresNotNull(other, "other");

        // Uses each parameter type's own Equals; a type that does not override it compares by
        // reference.
        return base.Equals(other) &&
            SharedParameters.Equals(other.SharedParameters) &&
            IsolatedParameters.Equals(other.IsolatedParameters) &&
            InstanceParameters.Equals(other.InstanceParameters);
    }

    protected override void ReadXmlElement(XmlReader reader)
    {
        Always.RequiresNotNull(reader, "reader");

        base.ReadXmlElement(reader);

        // A missing element yields a freshly created default, which matches what WriteXmlElement
        // leaves out, so a default-valued parameter survives a write and read round trip. Elements
        // are read in Shared, Isolated, Instance order, the same order WriteXmlElement writes
        // them; keep the two methods in step.
        SharedParameters = reader.DeserializeWithDefault("SharedParameters", XmlNs, Activator.CreateInstance<TSharedParameters>());
        IsolatedParameters = reader.DeserializeWithDefault("IsolatedParameters", XmlNs, Activator.CreateInstance<TIsolatedParameters>());
        InstanceParameters = reader.DeserializeWithDefault("InstanceParameters", XmlNs, Activator.CreateInstance<TInstanceParameters>());
    }

    protected override void WriteXmlElement(XmlWriter writer)
    {
        Always.RequiresNotNull(writer, "writer");

        base.WriteXmlElement(writer);

        // Parameters equal to the static default instances are not written at all; ReadXmlElement
        // restores them as fresh defaults.
        if (ShouldSerializeSharedParameters())
            writer.Serialize("SharedParameters", XmlNs, SharedParameters);
        if (ShouldSerializeIsolatedParameters())
            writer.Serialize("IsolatedParameters", XmlNs, IsolatedParameters);
        if (ShouldSerializeInstanceParameters())
            writer.Serialize("InstanceParameters", XmlNs, InstanceParameters);
    }
#endregion

#region Private methods
    protected void ResetInstanceParameters()
    {
        // Assigns a new instance rather than the static default, so a reset never hands out the
        // shared object that ShouldSerializeInstanceParameters compares against.
        InstanceParameters = Activator.CreateInstance<TInstanceParameters>();
    }

    protected bool ShouldSerializeInstanceParameters()
    {
        // True when the value differs from a default-constructed instance by the type's Equals.
        // Under reference equality, a separately created object never matches the static default,
        // so it is always written.
        return !InstanceParameters.Equals(DefaultInstanceParametersInstance);
    }

    protected void ResetIsolatedParameters()
    {
        IsolatedParameters = Activator.CreateInstance<TIsolatedParameters>();
    }

    protected bool ShouldSerializeIsolatedParameters()
    {
        // Same comparison as ShouldSerializeInstanceParameters, against the isolated default.
        return !IsolatedParameters.Equals(DefaultIsolatedParametersInstance);
    }

    protected void ResetSharedParameters()
    {
        SharedParameters = Activator.CreateInstance<TSharedParameters>();
    }

    protected bool ShouldSerializeSharedParameters()
    {
        // Same comparison as ShouldSerializeInstanceParameters, against the shared default.
        return !SharedParameters.Equals(DefaultSharedParametersInstance);
    }

    /// <summary>
    /// Computed from this object on every access; both XML methods use it for the elements this
    /// class reads and writes.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string XmlNs => ObjectUtilities.DataContractStaticNamespace(this);

    [NotNull]
    private SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters> DeepClone()
    {
        return new SelectorConfiguration<TSharedParameters, TIsolatedParameters, TInstanceParameters>(this);
    }
    #endregion

#region ObjectInvariant method
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
#endregion

#region Private constants
    #region DefaultInstanceParametersInstance property
    /// <summary>
    /// Static fields of a generic class exist once per closed type, so each combination of type
    /// arguments gets its own default, created when that type is initialized. These defaults are
    /// only compared against and are never assigned to a property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly TInstanceParameters DefaultInstanceParametersInstance = Activator.CreateInstance<TInstanceParameters>();
    #endregion

    #region DefaultIsolatedParametersInstance property
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly TIsolatedParameters DefaultIsolatedParametersInstance = Activator.CreateInstance<TIsolatedParameters>();
    #endregion

    #region DefaultSharedParametersInstance property
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private static readonly TSharedParameters DefaultSharedParametersInstance = Activator.CreateInstance<TSharedParameters>();
    #endregion
#endregion

}

}
