// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Presentation.ComponentModel.Internal.Utilities
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Contains the <b>BriviNex.BaseLibPresentation.ComponentModel.Internal.Utilities</b> library API.
    /// </summary>
    /// <remarks>
    /// 	<para> This namespace contains classes and features of internal use. They should not be referenced directly from your own projects.</para>
    ///     <para> For additional information please refer to the individual class and member pages.</para>
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
