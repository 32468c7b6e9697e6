namespace BriviNex.BaseLib.Forms.Design.Utilities;

/// <summary>
/// This class only exists for documentation generation purposes.
/// </summary>
// ReSharper disable once UnusedType.Local
internal class NamespaceDoc;
