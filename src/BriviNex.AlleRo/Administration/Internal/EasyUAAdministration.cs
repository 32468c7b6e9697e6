using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Testing;

namespace BriviNex.EasyOpc.UA.Administration.Internal;

/// <summary>
/// Provides OPC UA administration.
/// </summary>
[ComVisible(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public sealed class EasyUAAdministration
{
    #region Public properties

    /// <summary>
    /// An object for administration of OPC-UA applications.
    /// </summary>
    [NotNull]
    public UAApplicationsAdministration ApplicationsAdministration { get; } = new();

    /// <summary>
    /// An object for administration of PKI (Public Key Infrastructure) in OPC-UA.
    /// </summary>
    [NotNull]
    public UAPkiAdministration PkiAdministration { get; } = new();

    #endregion
}
