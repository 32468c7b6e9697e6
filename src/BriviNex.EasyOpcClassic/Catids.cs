using System.Runtime.InteropServices;
using BriviNex.BaseLib;
using System;

// ReSharper disable InconsistentNaming
// ReSharper disable UnusedMember.Global

namespace BriviNex.EasyOpc
{
/// <remarks>
/// <para><b>Version Information</b></para>
/// <para>This API is supported and has the same behavior in (namely) all versions of BriviNex EasyOPC Classic Edition.</para>
/// </remarks>
/// <platform>BriviNex EasyOPC Classic Edition</platform>
[ComVisible(false)]
public static class Catids
{
// ReSharper disable MemberHidesStaticFromOuterClass

    public static readonly Guid OPCDAServer10 = new Guid("63D5F430-CFE4-11d1-B2C8-0060083BA1FB");
    /// <summary>
    /// Guid parsing ignores letter case, so the mixed-case strings give the same values as all
    /// upper case, but every hex digit must stay exact.
    /// </summary>
    public static readonly Guid OPCDAServer20 = new Guid("63D5F432-CFE4-11d1-B2C8-0060083BA1FB");
    public static readonly Guid OPCDAServer30 = new Guid("CC603642-66D7-48f1-B69A-B625E73652D7");
    public static readonly Guid OPCAEServer10 = new Guid("58E13251-AC87-11d1-84D5-00608CB8A7E9");

// ReSharper restore MemberHidesStaticFromOuterClass
}
}
