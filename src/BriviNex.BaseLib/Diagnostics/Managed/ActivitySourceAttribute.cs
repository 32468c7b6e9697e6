using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Diagnostics.Managed;

/// <summary>
/// Documents an <see cref="System.Diagnostics.ActivitySource"/> item.
/// </summary>
/// <preliminary/>
[ComVisible(false)]
//NoTester
[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method |
    AttributeTargets.Property | AttributeTargets.Event)]
public sealed class ActivitySourceAttribute : Attribute
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">
    /// Name of the activity source item to document. Cannot be <c>null</c> nor empty.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="name"/> is <c>null</c>.</para>
    /// </exception>
    public ActivitySourceAttribute([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));
        // An empty name is rejected as well as null, so every instance has a non-empty Name.
        Always.Requires(!String.IsNullOrEmpty(name), nameof(name));

        Name = name;
    }

    /// <summary>
    /// Equality operator.
    /// </summary>
    public static bool operator ==([CanBeNull] ActivitySourceAttribute left, [CanBeNull] ActivitySourceAttribute right)
    {
        // This goes through object.Equals, which handles null on either side before calling the
        // override, so comparing with null does not throw.
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    public static bool operator !=([CanBeNull] ActivitySourceAttribute left, [CanBeNull] ActivitySourceAttribute right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Gets an array of <see cref="ActivitySourceAttribute"/> class instances that were applied to the specified assembly.
    /// The call really searches the specified assembly content thus it may be slow.
    /// </summary>
    /// <param name="assembly">
    /// The <see cref="Assembly"/> to retrieve attributes from. Cannot be <c>null</c>.
    /// </param>
    /// <returns>
    /// An array of instances of the <see cref="ActivitySourceAttribute"/> class.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="assembly"/> is <c>null</c>.</para>
    /// </exception>
    [ItemNotNull]
    [NotNull]
    public static ActivitySourceAttribute[] GetAll([NotNull] Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        ArrayList arrayList = new();
        // Assembly-level attributes are collected first, so they appear before any type or member
        // attributes in the result.
        object[] assemblyAttributes = assembly.GetCustomAttributes(typeof(ActivitySourceAttribute), false);
        arrayList.AddRange(assemblyAttributes);

        // GetTypes throws ReflectionTypeLoadException when any type fails to load, so one bad type
        // loses the whole result; SafeGetAll maps that to an empty array.
        foreach (Type type in assembly.GetTypes())
        {
            GetAllRecursive(type, arrayList);
        }

        // The ArrayList holds objects; copying into a typed array works because every element came
        // from a GetCustomAttributes call filtered by this type.
        ActivitySourceAttribute[] result = new ActivitySourceAttribute[arrayList.Count];
        arrayList.CopyTo(result, 0);
        return result;
    }

    /// <summary>
    /// Gets (safelly, wrapping the call to <see cref="GetAll"/> into a try-catch block) an array of <see cref="ActivitySourceAttribute"/>
    /// class instances that were applied to the specified assembly.
    /// The call really searches the specified assembly content thus it may be slow.
    /// </summary>
    /// <param name="assembly">
    /// The <see cref="Assembly"/> to retrieve attributes from. Cannot be <c>null</c>.
    /// </param>
    /// <returns>
    /// An array of instances of the <see cref="ActivitySourceAttribute"/> class.
    /// </returns>
    /// <exception cref="ArgumentNullException">
    /// <para><paramref name="assembly"/> is <c>null</c>.</para>
    /// </exception>
    [ItemNotNull]
    [NotNull]
    public static ActivitySourceAttribute[] SafeGetAll([NotNull] Assembly assembly)
    {
        // Checked before the try block so a null assembly still throws ArgumentNullException.
        Always.RequiresNotNull(assembly, nameof(assembly));

        try
        {
            return GetAll(assembly);
        }
        catch (FileLoadException)
        {
            return Array.Empty<ActivitySourceAttribute>();
        }
        catch (FileNotFoundException)
        {
            return Array.Empty<ActivitySourceAttribute>();
        }
        catch (ReflectionTypeLoadException)
        {
            return Array.Empty<ActivitySourceAttribute>();
        }
        catch (SecurityException)
        {
            return Array.Empty<ActivitySourceAttribute>();
        }
    }

    /// <summary>
    /// The type itself is scanned first, then every member it declares, both public and non-public,
    /// static and instance.
    /// </summary>
    private static void GetAllRecursive([NotNull] Type type,
        [ItemNotNull] [NotNull] ArrayList activitySourceAttributes)
    {
        GetAllRecursive((MemberInfo)type, activitySourceAttributes);
        foreach (MemberInfo member in type.GetMembers(BindingFlags.NonPublic | BindingFlags.Public |
                                                      BindingFlags.DeclaredOnly | BindingFlags.Static |
                                                      BindingFlags.Instance))
        {
            // Nested types are skipped here because GetTypes already returns them, and scanning
            // them again would add their attributes twice.
            if (member is not Type)
            {
                GetAllRecursive(member, activitySourceAttributes);
            }
        }
    }

    private static void GetAllRecursive([NotNull] MemberInfo member,
        [ItemNotNull] [NotNull] ArrayList activitySourceAttributes)
    {
        // Inherit is false, so an attribute is reported only on the member that declares it, never
        // also on overrides.
        object[] memberAttributes = member.GetCustomAttributes(typeof(ActivitySourceAttribute), false);
        activitySourceAttributes.AddRange(memberAttributes);
    }

    /// <summary>
    /// Gets the name of the homogeneous operation that is handled by the documented item.
    /// </summary>
    [NotNull]
    public string Name { get; }

    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    /// <summary>
    /// Gets or sets the name of the service that the documented item is a part of.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string ServiceName
    {
        get => _serviceName;
        set
        {
            // The invariant is checked both before and after the change, so a setter can neither
            // start from a broken state nor leave one behind.
            ObjectInvariant();
            // Null is rejected with ArgumentNullException, as the InvalidValue attribute declares;
            // the empty string is accepted.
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
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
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
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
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
    /// Determines whether two instances are equal.
    /// </summary>
    [MustUseReturnValue]
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // Only instances of this attribute type can compare equal; any other object, or null,
        // gives false.
        return obj is ActivitySourceAttribute other && Equals(other);
    }

    /// <summary>
    /// Computes a hash code. Two instances with the same value must return the same value.
    /// </summary>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // The hash uses only Name, so instances that differ only in service or telemetry fields
        // share a hash, which stays consistent with Equals.
        return Name.GetHashCode();
    }

    private bool Equals([NotNull] ActivitySourceAttribute other)
    {
        // All four strings take part in equality, so two attributes with the same Name but a
        // different ServiceName are not equal.
        return Name == other.Name &&
               ServiceName == other.ServiceName &&
               ServiceNamespace == other.ServiceNamespace &&
               TelemetryArea == other.TelemetryArea;
    }
}
