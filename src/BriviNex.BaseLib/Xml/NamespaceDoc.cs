namespace BriviNex.BaseLib.Xml;

/// <summary>
/// Contains types related to XML.
/// </summary>
class NamespaceDoc
{
}
