/*
 * Loads the raw EasyOpcClassic assembly that matches the process bitness once, and caches it under
 * a lock so concurrent callers share the same instance. Helpers resolve types and create instances
 * from that cached assembly. A failed load is rethrown with extra detail about a possibly missing
 * Visual C++ redistributable.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Configuration;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Testing;
// ReSharper disable RedundantStaticMemberQualifier

namespace BriviNex.EasyOpc.Implementation.Native
{

[TestOption("Conditional", "NETFRAMEWORK")]
internal static class Assemblies
{
    [NotNull]
    private static readonly object Serialize = new object();

    [CanBeNull]
    private static Assembly _easyOpcClassicRaw;

    [NotNull]
    public static Assembly EasyOpcClassicRaw
    {
        get
        {
            // The lock makes the null check and the assignment atomic, so only one thread loads
            // the assembly. A failed load leaves the field null, so the next access tries again.
            lock (Serialize)
            {
                if (_easyOpcClassicRaw == null)
                {
                    // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, which picks the
                    // matching build.
                    _easyOpcClassicRaw = LoadRawAssembly(IntPtr.Size == 4
                        ? "App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409"
                        : "App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409");
                }
                return _easyOpcClassicRaw;
            }
        }
    }

    /// <summary>
    /// Unlike the cached property, this loads on each access with no lock and no added error
    /// detail.
    /// </summary>
    [NotNull, UsedImplicitly]
    public static Assembly EasyOpcClassicRaw_amd64 => Assembly.Load("App_Web_BriviNex.EasyOpcClassicRaw.amd64, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409");

    [NotNull, UsedImplicitly]
    public static Assembly EasyOpcClassicRaw_x86 => Assembly.Load("App_Web_BriviNex.EasyOpcClassicRaw.x86, Version=5.84.374.1, Culture=neutral, PublicKeyToken=6faddca41dacb409");

    /// <summary>
    /// When non-null, its message is appended to assembly load failures.
    /// </summary>
    [CanBeNull]
    public static Exception VCRedistBoxingException { get; private set; }

    [NotNull]
    public static Type GetRawType([NotNull] string name)
    {
        // throwOnError makes an unknown name throw instead of returning null.
        return EasyOpcClassicRaw.GetType(name, throwOnError: true);
    }

    [NotNull]
    public static T TypedCreateRawInstance<T>([NotNull] string typeName)
    {
        return EasyOpcClassicRaw.TypedCreateInstance<T>(typeName);
    }

    [NotNull]
    private static Assembly LoadRawAssembly([NotNull] string name)
    {
        // The Visual C++ redistributable boxing (Windows BoxedApp) is left out of this build.
        try
        {
            return Assembly.Load(name);
        }
        catch (FileNotFoundException ex)
        {
            ex.AddDetail("If the assembly itself is not missing, it is possible that Microsoft Visual C++ Redistributable Package is not installed.");
            if (VCRedistBoxingException != null)
            {
                ex.AddDetail(string.Format(CultureInfo.CurrentCulture, "Boxing of Visual C++ redistributables gave error: {0}", VCRedistBoxingException.Message));
            }
            // A bare throw keeps the original stack trace along with the added details.
            throw;
        }
    }
}

}
