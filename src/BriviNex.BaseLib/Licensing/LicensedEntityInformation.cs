using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Licensing;

/// <summary>
/// Entity information.
/// </summary>
[ComVisible(false)]
[Designable(false)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib")]
[CLSCompliant(false)]
public class LicensedEntityInformation : Object2
{
    // == Constructors ==

    /// <summary>
    /// Constructor.
    /// </summary>
    public LicensedEntityInformation([NotNull] string componentName, long versionNumber, long releaseDate)
    {
        Always.RequiresNotNull(componentName, nameof(componentName));
        // The upper bound keeps the value inside the range that DateTime.FromFileTimeUtc in
        // ToString accepts, and negative values are rejected, so formatting cannot throw.
        Always.Requires<ArgumentOutOfRangeException>(releaseDate is >= 0 and <= 2650467743999999999, nameof(releaseDate));

        // AssumedComponentName is not set here and stays empty until it is assigned.
        ComponentName = componentName;
        ReleaseDate = releaseDate;
        VersionNumber = versionNumber;
    }

    /// <summary>
    /// Gets or sets the assumed component name.
    /// </summary>
    [InvalidValue(null, typeof(ArgumentNullException))]
    [NotNull]
    public string AssumedComponentName
    {
        get => _assumedComponentName;
        set => _assumedComponentName = Always.PassThroughNonNull(value, nameof(value));
    }

    [NotNull]
    private string _assumedComponentName = string.Empty;

    /// <summary>
    /// Gets the component name.
    /// </summary>
    [NotNull]
    public string ComponentName { get; }

    /// <summary>
    /// Gets the release date.
    /// </summary>
    public long ReleaseDate { get; }

    /// <summary>
    /// Gets the version number.
    /// </summary>
    public long VersionNumber { get; }

    /// <summary>
    /// Returns a string that represents this instance.
    /// </summary>
    /// <returns>A string containing this object information.</returns>
    public override string ToString()
    {
        // The raw release date is printed before its UTC conversion, so the stored tick count is
        // still visible.
        return $"'{ComponentName}' version {VersionNumber} released {ReleaseDate} ({DateTime.FromFileTimeUtc(ReleaseDate)})";
    }

    #region Code contracts
    // The following methods are here just to ensure support for Code Contracts

    /// <summary>
    /// Object invariant.
    /// </summary>
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }

    #endregion

}
