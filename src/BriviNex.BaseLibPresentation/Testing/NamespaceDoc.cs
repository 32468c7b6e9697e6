// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Presentation.Testing
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Contains the <b>BriviNex.BaseLibPresentation.Testing</b> library API.
    /// </summary>
    /// <remarks>
    /// 	<para>
    /// 	 This namespace contains classes and features designated for testing purposes and for platform internal use.
    /// 	 They should not be referenced directly from your own projects.
    /// 	</para>
    ///     <para> For additional information please refer to the individual class and member pages.</para>
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
