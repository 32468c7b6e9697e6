using System.ComponentModel;
using System.Runtime.InteropServices;
using Testing = BriviNex.BaseLib.Testing;
namespace BriviNex.EasyOpc.UA.InformationModel;

/// <summary>
/// An exception arising in OPC-UA model client.
/// </summary>
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(BaseLib.ComTypes._Exception2))]
[Description("An exception arising in OPC-UA model client.")]
[DisplayName("OPC-UA Model Client Exception")]
[Guid("6B87C067-8FB0-4C92-B28E-CB253135EBAB")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(true)]
[Serializable]
public class UAModelClientException : BaseLib.Exception2
{
    //
    // Public constructors
    //

    /// <summary>
    /// Constructor.
    /// </summary>
    public UAModelClientException()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <pdsCategory>Convr</pdsCategory>
    /// <param name="message">
    /// The error message that explains the reason for the exception.
    /// </param>
    public UAModelClientException([LocalizationRequired][NotNull] string message)
        : base(message.PassThroughNonNull(nameof(message)))
    {
    }

    /// <summary>
    /// Constructor referring to the underlying inner exception.
    /// </summary>
    /// <param name="message">
    /// The error message that explains the reason for the exception.
    /// </param>
    /// <param name="innerException">
    /// The exception that is the cause of the current exception. If the innerException
    /// parameter is not a null reference, the current exception is raised in a catch block
    /// that handles the inner exception.
    /// </param>
    public UAModelClientException([LocalizationRequired][NotNull] string message,
        [CanBeNull] Exception innerException)
        : base(message.PassThroughNonNull(nameof(message)), innerException)
    {
#pragma warning disable HAA0703 // Object creation for a value type
        message.RequiresNotNull(nameof(message));
#pragma warning restore HAA0703 // Object creation for a value type
    }

    //
    // Protected constructors
    //

#if TargetsNETCore
    /// <summary>
    /// Constructor. <em>(Shared help topic.)</em>
    /// </summary>
    protected UAModelClientException([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull(nameof(info)), context)
    {
#pragma warning disable HAA0703 // Object creation for a value type
        info.RequiresNotNull(nameof(info));
#pragma warning restore HAA0703 // Object creation for a value type
    }
#endif
}
