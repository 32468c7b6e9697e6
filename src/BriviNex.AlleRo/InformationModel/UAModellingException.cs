using System.ComponentModel;
using System.Runtime.InteropServices;
using Testing = BriviNex.BaseLib.Testing;
namespace BriviNex.EasyOpc.UA.InformationModel;

/// <summary>
/// An exception in OPC-UA modelling.
/// </summary>
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(BaseLib.ComTypes._Exception2))]
[Description("An exception in OPC-UA modelling.")]
[DisplayName("OPC-UA Modelling Exception")]
[Guid("3D3215C5-3253-4116-82C9-B4B2EA17A5C6")]
[Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(true)]
[Serializable]
public class UAModellingException : BaseLib.Exception2
{
    //
    // Public constructors
    //

    /// <summary>
    /// Constructor.
    /// </summary>
    public UAModellingException()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <pdsCategory>Convr</pdsCategory>
    /// <param name="message">
    /// The error message that explains the reason for the exception.
    /// </param>
    public UAModellingException([LocalizationRequired][NotNull] string message)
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
    public UAModellingException([LocalizationRequired][NotNull] string message,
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
    protected UAModellingException([NotNull] SerializationInfo info, StreamingContext context)
        : base(info.PassThroughNonNull(nameof(info)), context)
    {
#pragma warning disable HAA0703 // Object creation for a value type
        info.RequiresNotNull(nameof(info));
#pragma warning restore HAA0703 // Object creation for a value type
    }
#endif
}
