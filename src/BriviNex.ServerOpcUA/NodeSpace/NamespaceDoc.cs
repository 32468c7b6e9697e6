/*
 * Declares one empty class in this namespace and disables two compiler and analyzer warnings for
 * it.
 */
namespace BriviNex.EasyOpc.UA.NodeSpace;

#pragma warning disable S1118
#pragma warning disable CS1591

/// <summary>
/// Without an access modifier, this class is internal.
/// </summary>
class NamespaceDoc;
