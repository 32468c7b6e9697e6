namespace BriviNex.BaseLib.Forms.Common.Extensions
{
// Documentation inspectors need .NET-style comments - compile this in Debug mode only
#if DEBUG


/// <summary>Namespace <i>documentation</i> class.</summary>
class NamespaceDoc
{
}
#endif // DEBUG
}
