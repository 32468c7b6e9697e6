namespace BriviNex.EasyOpc.UA.Sdk.PubSub.Utilities;

////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Documentation-only helper class.
/// </summary>
/// <remarks>
/// This class only serves as a reservoir for the namespace documentation comment,
/// which cannot be simply added over namespace.
/// </remarks>
/// <seealso cref="NamespaceDoc"/> <seealso cref="BriviNex.NamespaceDoc"/>
#pragma warning disable CA1050 // Declare types in namespaces
internal class NamespaceDoc;
#pragma warning restore CA1050 // Declare types in namespaces
