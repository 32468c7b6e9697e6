using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Internal;

namespace BriviNex.EasyOpc.DataAccess.Implementation;

/// <summary>
/// A decorator implementing <see cref="IEasyDAClient"/>, which restricts
/// functionality offered by the server.
/// </summary>
//
// For internal purposes only.
[DesignableAttribute(false), InheritTesters(false)]
internal class TechnologyRestrictingEasyDAClient : ForwardingEasyDAClient
{
    #region Constructor

    /// <summary />
    public TechnologyRestrictingEasyDAClient(OpcTechnologies enabledTechnologies, [NotNull] IEasyDAClient innerClient)
        : base(Check.PassThroughNonNull(innerClient, nameof(innerClient)))
    {
        // The value is kept as given, so an empty set makes SupportedTechnologies empty whatever
        // the inner client supports; nothing is checked here.
        this.EnabledTechnologies = enabledTechnologies;
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Determines which OPC technologies are enabled.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Any subset is possible, including an empty set.
    /// </para>
    /// </remarks>
    public OpcTechnologies EnabledTechnologies { get; }

    #endregion

    #region Public Overrides of EasyDAClientBase

    /// <summary>
    /// Gets the OPC technologies supported by the OPC server.
    /// </summary>
    public override OpcTechnologies SupportedTechnologies => base.SupportedTechnologies & this.EnabledTechnologies;

    #endregion
}
