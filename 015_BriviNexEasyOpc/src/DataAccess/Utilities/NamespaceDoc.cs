namespace BriviNex.EasyOpc.DataAccess.Utilities;

#region Namespace documentation

/// <summary>
///   <see cref="N:BriviNex.EasyOpc.DataAccess.Utilities" /> namespace documentation.
/// </summary>
/// <remarks>
///   <para>This namespace contains additional classes and utilities that can help
///   when using the <see cref="N:BriviNex.EasyOpc.DataAccess" /> namespace. The purpose of these classes is to help when working
///   with already acquired data, such as the <see cref="T:BriviNex.EasyOpc.DataAccess.DAVtq" /> objects.</para>
/// </remarks>
internal class NamespaceDoc
{
}

#endregion
