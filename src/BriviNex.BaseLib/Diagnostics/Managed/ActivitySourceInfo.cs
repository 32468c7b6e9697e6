using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Runtime.Serialization.Extensions;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Diagnostics.Managed;

/// <summary>
/// Serialization-friendly <see cref="System.Diagnostics.ActivitySource"/> class.
/// </summary>
/// <preliminary/>
[Serializable]
[ComVisible(false)]
[Designable(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class ActivitySourceInfo : Info
{
    /// <summary>
    /// Constructor.
    /// </summary>
    public ActivitySourceInfo()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="activitySourceInfo">
    /// Activity source to copy values from. Cannot be <c>null</c>.
    /// </param>
    public ActivitySourceInfo([NotNull] ActivitySourceInfo activitySourceInfo)
    {
        Always.RequiresNotNull(activitySourceInfo, nameof(activitySourceInfo));

        // The fields are assigned directly, bypassing the setters; the source already holds
        // non-null strings, so no null checks are needed.
        _name = activitySourceInfo.Name;
        _serviceName = activitySourceInfo.ServiceName;
        _serviceNamespace = activitySourceInfo.ServiceNamespace;
        _telemetryArea = activitySourceInfo.TelemetryArea;
    }

    /// <summary>
    /// Serialization constructor.
    /// </summary>
    /// <param name="info">
    /// Serialization information. Cannot be <c>null</c>.
    /// </param>
    /// <param name="context">
    /// Serialization context.
    /// </param>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="info"/> is <c>null</c>.</para>
    /// </exception>
    protected ActivitySourceInfo([NotNull] SerializationInfo info, StreamingContext context)
        : base(Always.PassThroughNonNull(info, nameof(info)), context)
    {
        // The keys must match the names written in GetObjectData; renaming a property changes
        // nameof and breaks reading previously serialized data.
        _name = info.GetStringNotNull(nameof(Name));
        _serviceName = info.GetStringNotNull(nameof(ServiceName));
        _serviceNamespace = info.GetStringNotNull(nameof(ServiceNamespace));
        _telemetryArea = info.GetStringNotNull(nameof(TelemetryArea));
    }

    /// <summary>
    /// Equality operator.
    /// </summary>
    public static bool operator ==([CanBeNull] ActivitySourceInfo left, [CanBeNull] ActivitySourceInfo right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    public static bool operator !=([CanBeNull] ActivitySourceInfo left, [CanBeNull] ActivitySourceInfo right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Gets or sets the name of the homogeneous operation.
    /// </summary>
    [Display(AutoGenerateField = true, ShortName = "Name", Order = 1)]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public string Name
    {
        get => _name;
        set
        {
            ObjectInvariant();
            // Null throws ArgumentNullException; empty is allowed and is also the initial value.
            _name = Always.PassThroughNonNull(value, nameof(value));
            ObjectInvariant();
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _name = "";

    /// <summary>
    /// Gets or sets the name of the service that the documented item is a part of.
    /// </summary>
    [Display(AutoGenerateField = true, ShortName = "Service Name", Order = 2)]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public string ServiceName
    {
        get => _serviceName;
        set
        {
            ObjectInvariant();
            _serviceName = Always.PassThroughNonNull(value, nameof(value));
            ObjectInvariant();
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _serviceName = "";

    /// <summary>
    /// Gets or sets the namespace of the service that the documented item is a part of.
    /// </summary>
    [Display(AutoGenerateField = true, ShortName = "Service Namespace", Order = 3)]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public string ServiceNamespace
    {
        get => _serviceNamespace;
        set
        {
            ObjectInvariant();
            _serviceNamespace = Always.PassThroughNonNull(value, nameof(value));
            ObjectInvariant();
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _serviceNamespace = "";

    /// <summary>
    /// Gets or sets the telemetry area that the documented item serves.
    /// </summary>
    [Display(AutoGenerateField = true, ShortName = "Telemetry Area", Order = 4)]
    [NotNull]
    [InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
    public string TelemetryArea
    {
        get => _telemetryArea;
        set
        {
            ObjectInvariant();
            _telemetryArea = Always.PassThroughNonNull(value, nameof(value));
            ObjectInvariant();
        }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
    private string _telemetryArea = "";

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>
    /// A new object that is a copy of this instance.
    /// </returns>
    public override object Clone()
    {
        return DeepClone();
    }

    /// <summary>
    /// Indicates whether this instance and a specified object are equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }
        if (ReferenceEquals(this, obj))
        {
            return true;
        }
        // An exact type match is required, so a derived instance never equals a base instance even
        // when all fields match, and Equals stays symmetric.
        if (obj.GetType() != GetType())
        {
            return false;
        }
        return Equals((ActivitySourceInfo)obj);
    }

    /// <summary>
    /// Returns the hash code for this instance.
    /// </summary>
    public override int GetHashCode()
    {
        unchecked
        {
            // Only the base hash and the name are combined. For example, with a base hash of 5 and
            // a name hash of 2: 5*397 = 1985, and 1985 ^ 2 = 1987. Fields that match when two
            // instances are equal therefore always give the same hash.
            int hash = base.GetHashCode();
            hash = hash * 397 ^ _name.GetHashCode();
            return hash;
        }
    }

    /// <summary>
    /// Returns the one-line text representation of the current attribute.
    /// </summary>
    public override string ToString()
    {
        string result = Name;
        // The service part is left out when ServiceName is empty, but the parentheses are always
        // added, even around an empty TelemetryArea. For example, "Read in Svc (Io)" or "Read ()".
        if (!String.IsNullOrEmpty(ServiceName))
        {
            result += " in " + ServiceName;
        }
        result += " (" + TelemetryArea + ")";
        return result;
    }

    /// <summary>
    /// Sets the <see cref="SerializationInfo"/> with information about the object.
    /// </summary>
    /// <param name="info">
    /// The <see cref="SerializationInfo"/> to populate with data. Cannot be <c>null</c>.
    /// </param>
    /// <param name="context">
    /// The destination for this serialization.
    /// </param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        Always.RequiresNotNull(info, nameof(info));

        // The base fields are written first, in the same order the serialization constructor reads
        // them.
        base.GetObjectData(info, context);
        // These literal keys must stay the same as the nameof keys read by the serialization
        // constructor.
        info.AddValue("Name", Name);
        info.AddValue("ServiceName", ServiceName);
        info.AddValue("ServiceNamespace", ServiceNamespace);
        info.AddValue("TelemetryArea", TelemetryArea);
    }

    /// <summary>
    /// Computes whether this object semantically equals another one.
    /// </summary>
    /// <param name="other">
    /// An object to compare. Cannot be <c>null</c>.
    /// </param>
    /// <returns>
    /// <c>true</c> if the objects are the same; otherwise, <c>false</c>.
    /// </returns>
    protected bool Equals([NotNull] ActivitySourceInfo other)
    {
        Always.RequiresNotNull(other, nameof(other));
        // The base state is part of equality, and the field comparison is ordinal and
        // case-sensitive.
        return base.Equals(other) && _name == other._name &&
               _serviceName == other._serviceName && _serviceNamespace == other._serviceNamespace && _telemetryArea == other._telemetryArea;
    }

    [NotNull]
    private ActivitySourceInfo DeepClone()
    {
        // A new instance is built through the copy constructor; strings are immutable, so sharing
        // them keeps the copy independent of the original.
        return new ActivitySourceInfo(this);
    }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
}
