// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Presentation
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Contains the <b>BriviNex.BaseLibPresentation</b> library API.
    /// </summary>
    /// <remarks>
    /// 	<para>It places the classes inside a .NET namespace designed for use with the WPF technology.</para>
    ///     <para> For additional information please refer to the individual class and member pages.</para>
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
