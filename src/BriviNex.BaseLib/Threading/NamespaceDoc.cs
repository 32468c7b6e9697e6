namespace BriviNex.BaseLib.Threading;

/// <summary>
/// Classes related to multitasking, parallel processing and other ways of utilizing concurrency.
/// </summary>
/// ------------------------------------------------------------------------------------------------
/// <remarks>
/// BriviNex threading library is based on the standard .NET Framework library, and builds upon it. Additional functionality is provided
/// in new methods and properties of existing .NET Framework classes as well as new classes to fill in the missing components.
/// </remarks>
internal class NamespaceDoc
{
}
