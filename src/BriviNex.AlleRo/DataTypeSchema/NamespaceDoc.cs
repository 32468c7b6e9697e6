namespace BriviNex.EasyOpc.UA.DataTypeSchema;

/// <summary>
/// Internal types for EasyOpc.UA.DataTypeSchema.
/// </summary>
class NamespaceDoc
{
}
