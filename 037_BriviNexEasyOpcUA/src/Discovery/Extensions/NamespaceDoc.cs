/*
 * Declares an empty internal class beside the public discovery extension classes.
 */
namespace BriviNex.EasyOpc.UA.Discovery.Extensions
{
    internal class NamespaceDoc {}
}
