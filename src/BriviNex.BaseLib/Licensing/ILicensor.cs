using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Licensing;

/// <summary>
/// Interface implemented by licensors.
/// </summary>
[ComVisible(false)]
[ContractClass(typeof(ILicensorContract))]
public interface ILicensor
{
    /// <summary>
    /// Number of the active licenses in use.
    /// </summary>
    int RequestCount { get; }

    /// <summary>
    /// License secret base.
    /// </summary>
    [NotNull]
    string SecretBase { get; set; }

    /// <summary>
    /// Releases an active license.
    /// </summary>
    void Release();

    /// <summary>
    /// Requests activation of another license.
    /// </summary>
    /// <returns>
    /// Returns true on success; otherwise returns false.
    /// </returns>
    bool Request();

    /// <summary>
    /// Makes (signs) a license.
    /// </summary>
    /// <param name="parameters">
    /// Parameters data to be placed into the license.
    /// </param>
    /// <param name="license">
    /// The license.
    /// </param>
    /// <returns>
    /// True on success; otherwise, false.
    /// </returns>
    bool MakeLicense([NotNull] byte[] parameters, [NotNull] ILicense license);

    /// <summary>
    /// Verifies a license.
    /// </summary>
    /// <param name="license">
    /// The license.
    /// </param>
    /// <param name="parameters">
    /// Parameters data in the license, if it is valid. Otherwise, <c>null</c>.
    /// </param>
    /// <returns>
    /// True if the license is valid; otherwise, false.
    /// </returns>
    [SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
    bool VerifyLicense([NotNull] ILicense license, [CanBeNull] out byte[] parameters);
}
