using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Diagnostics.Managed;

/// <summary>
/// Documents a trace source item.
/// </summary>
/// <preliminary/>
[ComVisible(false)]
//NoTester
[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method |
    AttributeTargets.Property | AttributeTargets.Event)]
public sealed class TraceSourceAttribute : Attribute
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="name">
    /// Name of the trace source item to document. Cannot be <c>null</c> nor empty.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="name"/> is <c>null</c>.</para>
    /// </exception>
    public TraceSourceAttribute([NotNull] string name)
    {
        Always.RequiresNotNull(name, nameof(name));
        // Empty names are refused as well as null.
        Always.Requires(!String.IsNullOrEmpty(name), nameof(name));

        Name = name;
    }

    /// <summary>
    /// Equality operator.
    /// </summary>
    public static bool operator ==([CanBeNull] TraceSourceAttribute left, [CanBeNull] TraceSourceAttribute right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    public static bool operator !=([CanBeNull] TraceSourceAttribute left, [CanBeNull] TraceSourceAttribute right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Gets an array of <see cref="TraceSourceAttribute"/> class instances that were applied to the specified assembly.
    /// The call really searches the specified assembly content thus it may be slow.
    /// </summary>
    /// <param name="assembly">
    /// The <see cref="Assembly"/> to retrieve attributes from. Cannot be <c>null</c>.
    /// </param>
    /// <returns>
    /// An array of instances of the <see cref="TraceSourceAttribute"/> class.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="assembly"/> is <c>null</c>.</para>
    /// </exception>
    [ItemNotNull]
    [NotNull]
    public static TraceSourceAttribute[] GetAll([NotNull] Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        ArrayList arrayList = new();
        object[] assemblyAttributes = assembly.GetCustomAttributes(typeof(TraceSourceAttribute), false);
        // Assembly-level attributes come first in the result, followed by those on types and
        // members in the order GetTypes returns them.
        arrayList.AddRange(assemblyAttributes);

        foreach (Type type in assembly.GetTypes())
        {
            GetAllRecursive(type, arrayList);
        }

        TraceSourceAttribute[] result = new TraceSourceAttribute[arrayList.Count];
        arrayList.CopyTo(result, 0);
        return result;
    }

    /// <summary>
    /// Gets (safelly, wrapping the call to <see cref="GetAll"/> into a try-catch block) an array of <see cref="TraceSourceAttribute"/>
    /// class instances that were applied to the specified assembly.
    /// The call really searches the specified assembly content thus it may be slow.
    /// </summary>
    /// <param name="assembly">
    /// The <see cref="Assembly"/> to retrieve attributes from. Cannot be <c>null</c>.
    /// </param>
    /// <returns>
    /// An array of instances of the <see cref="TraceSourceAttribute"/> class.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="assembly"/> is <c>null</c>.</para>
    /// </exception>
    [ItemNotNull]
    [NotNull]
    [Throws(typeof(ArgumentNullException))]
    public static TraceSourceAttribute[] SafeGetAll([NotNull] Assembly assembly)
    {
        // Not inside the try block, which matches the declared Throws of ArgumentNullException.
        Always.RequiresNotNull(assembly, nameof(assembly));

        try
        {
            return GetAll(assembly);
        }
        catch (FileLoadException)
        {
            return Array.Empty<TraceSourceAttribute>();
        }
        catch (FileNotFoundException)
        {
            return Array.Empty<TraceSourceAttribute>();
        }
        catch (ReflectionTypeLoadException)
        {
            return Array.Empty<TraceSourceAttribute>();
        }
        catch (SecurityException)
        {
            return Array.Empty<TraceSourceAttribute>();
        }
    }

    private static void GetAllRecursive([NotNull] Type type,
        [ItemNotNull] [NotNull] ArrayList traceSourceAttributes)
    {
        GetAllRecursive((MemberInfo)type, traceSourceAttributes);
        foreach (MemberInfo member in type.GetMembers(BindingFlags.NonPublic | BindingFlags.Public |
                                                      BindingFlags.DeclaredOnly | BindingFlags.Static |
                                                      BindingFlags.Instance))
        {
            // Nested types are excluded because the outer loop over GetTypes already visits them.
            if (member is not Type)
            {
                GetAllRecursive(member, traceSourceAttributes);
            }
        }
    }

    private static void GetAllRecursive([NotNull] MemberInfo member,
        [ItemNotNull] [NotNull] ArrayList traceSourceAttributes)
    {
        // Inherit is false, so an attribute on a base member is not repeated for a derived one.
        object[] memberAttributes = member.GetCustomAttributes(typeof(TraceSourceAttribute), false);
        traceSourceAttributes.AddRange(memberAttributes);
    }

    /// <summary>
    /// Gets the name of the homogeneous operation that is handled by the documented item.
    /// </summary>
    [NotNull]
    public string Name { get; }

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

        return obj is TraceSourceAttribute other && Equals(other);
    }

    /// <summary>
    /// Computes a hash code. Two instances with the same value must return the same value.
    /// </summary>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        return Name.GetHashCode();
    }

    private bool Equals([NotNull] TraceSourceAttribute other)
    {
        // Equality depends on Name alone, using ordinal string comparison.
        return Name == other.Name;
    }
}
