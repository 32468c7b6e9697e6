namespace BriviNex.BaseLib.Connectivity.Point.Internal.Reactive
{

/// This is an internal namespace used as a part of the implementation of the library. It should not be referenced directly by the application code.
internal
class NamespaceDoc
{
}  // NamespaceDoc
} // namespace BriviNex.BaseLib.Connectivity.Point.Internal.Reactive
