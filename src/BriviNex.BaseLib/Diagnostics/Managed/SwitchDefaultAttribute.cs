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
/// Documents the default value of a switch that is understood by the homogeneous operation.
/// </summary>
/// <preliminary/>
[ComVisible(false)]
//NoTester
[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Method |
    AttributeTargets.Property | AttributeTargets.Event, AllowMultiple = true)]
public sealed class SwitchDefaultAttribute : Attribute
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="switchName">
    /// Name of the switch for which the documentation applies. Cannot be <c>null</c> nor empty.
    /// </param>
    /// <param name="switchDefaultValue">
    /// Default value of the switch, as it would be specified in the trace switch element of the configuration file.
    /// Cannot be <c>null</c>.
    /// </param>
    /// <example>
    /// The following is a sample documentation attribute:
    /// <code lang="CS">
    /// [assembly: SwitchDefaultAttribute("BriviNex.LogIXLib.Trace.Request", "3")]
    /// </code>
    /// </example>
    /// <seealso cref="System.Diagnostics.TraceSwitch"/>
    public SwitchDefaultAttribute([NotNull] string switchName, [NotNull] string switchDefaultValue)
    {
        Always.RequiresNotNull(switchName, nameof(switchName));
        // The switch name must be non-empty, but the default value may be an empty string; it only
        // has to be non-null.
        Always.Requires(!String.IsNullOrEmpty(switchName), nameof(switchName));
        Always.RequiresNotNull(switchDefaultValue, nameof(switchDefaultValue));

        // The value is stored as text, in the form the configuration file would use, and is not
        // parsed or checked against any switch level.
        SwitchDefaultValue = switchDefaultValue;
        SwitchName = switchName;
    }

    /// <summary>
    /// Equality operator.
    /// </summary>
    public static bool operator ==([CanBeNull] SwitchDefaultAttribute left, [CanBeNull] SwitchDefaultAttribute right)
    {
        return Equals(left, right);
    }

    /// <summary>
    /// Inequality operator.
    /// </summary>
    public static bool operator !=([CanBeNull] SwitchDefaultAttribute left, [CanBeNull] SwitchDefaultAttribute right)
    {
        return !Equals(left, right);
    }

    /// <summary>
    /// Gets an array of <see cref="SwitchDefaultAttribute"/> class instances that were applied to the specified assembly.
    /// The call really searches the specified assembly content thus it may be slow.
    /// </summary>
    /// <param name="assembly">
    /// The <see cref="Assembly"/> to retrieve attributes from. Cannot be <c>null</c>.
    /// </param>
    /// <returns>
    /// An array of instances of the <see cref="SwitchDefaultAttribute"/> class.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="assembly"/> is <c>null</c>.</para>
    /// </exception>
    [ItemNotNull]
    [NotNull]
    public static SwitchDefaultAttribute[] GetAll([NotNull] Assembly assembly)
    {
        Always.RequiresNotNull(assembly, nameof(assembly));

        ArrayList arrayList = new();
        object[] assemblyAttributes = assembly.GetCustomAttributes(typeof(SwitchDefaultAttribute), false);
        arrayList.AddRange(assemblyAttributes);

        // If any type in the assembly fails to load, this throws and no attributes are returned at
        // all; use SafeGetAll to get an empty array instead.
        foreach (Type type in assembly.GetTypes())
        {
            GetAllRecursive(type, arrayList);
        }

        SwitchDefaultAttribute[] result = new SwitchDefaultAttribute[arrayList.Count];
        arrayList.CopyTo(result, 0);
        return result;
    }

    /// <summary>
    /// Gets (safelly, wrapping the call to <see cref="GetAll"/> into a try-catch block) an array of <see cref="SwitchDefaultAttribute"/>
    /// class instances that were applied to the specified assembly.
    /// The call really searches the specified assembly content thus it may be slow.
    /// </summary>
    /// <param name="assembly">
    /// The <see cref="Assembly"/> to retrieve attributes from. Cannot be <c>null</c>.
    /// </param>
    /// <returns>
    /// An array of instances of the <see cref="SwitchDefaultAttribute"/> class.
    /// </returns>
    /// <exception cref="System.ArgumentNullException">
    /// <para><paramref name="assembly"/> is <c>null</c>.</para>
    /// </exception>
    [ItemNotNull]
    [NotNull]
    public static SwitchDefaultAttribute[] SafeGetAll([NotNull] Assembly assembly)
    {
        // Validated before the try block so that ArgumentNullException is not swallowed.
        Always.RequiresNotNull(assembly, nameof(assembly));

        try
        {
            return GetAll(assembly);
        }
        catch (FileLoadException)
        {
            return Array.Empty<SwitchDefaultAttribute>();
        }
        catch (FileNotFoundException)
        {
            return Array.Empty<SwitchDefaultAttribute>();
        }
        catch (ReflectionTypeLoadException)
        {
            return Array.Empty<SwitchDefaultAttribute>();
        }
        catch (SecurityException)
        {
            return Array.Empty<SwitchDefaultAttribute>();
        }
    }

    private static void GetAllRecursive([NotNull] Type type,
        [ItemNotNull] [NotNull] ArrayList switchDefaultAttributes)
    {
        GetAllRecursive((MemberInfo)type, switchDefaultAttributes);
        foreach (MemberInfo member in type.GetMembers(BindingFlags.NonPublic | BindingFlags.Public |
                                                      BindingFlags.DeclaredOnly | BindingFlags.Static |
                                                      BindingFlags.Instance))
        {
            // Nested types are left out because GetTypes already lists them, so their attributes
            // are not collected twice.
            if (member is not Type)
            {
                GetAllRecursive(member, switchDefaultAttributes);
            }
        }
    }


    private static void GetAllRecursive([NotNull] MemberInfo member,
        [ItemNotNull] [NotNull] ArrayList switchDefaultAttributes)
    {
        // Inherit is false: only attributes declared directly on this member are reported.
        object[] memberAttributes = member.GetCustomAttributes(typeof(SwitchDefaultAttribute), false);
        switchDefaultAttributes.AddRange(memberAttributes);
    }


    /// <summary>
    /// Gets the documented default value of a switch.
    /// </summary>
    [NotNull]
    public string SwitchDefaultValue { get; }

    /// <summary>
    /// Gets the documented name of a switch.
    /// </summary>
    [NotNull]
    public string SwitchName { get; }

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

        return obj is SwitchDefaultAttribute other && Equals(other);
    }

    /// <summary>
    /// Computes a hash code. Two instances with the same value must return the same value.
    /// </summary>
    [MustUseReturnValue]
    public override int GetHashCode()
    {
        // Only SwitchName is hashed. Equal instances always share a name, so this is consistent
        // with Equals, which also compares the value.
        return SwitchName.GetHashCode();
    }

    private bool Equals([NotNull] SwitchDefaultAttribute other)
    {
        // Two attributes naming the same switch with different defaults are not equal.
        return SwitchDefaultValue == other.SwitchDefaultValue && SwitchName == other.SwitchName;
    }
}
