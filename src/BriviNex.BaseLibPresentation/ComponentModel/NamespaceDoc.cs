// ReSharper disable CheckNamespace
namespace BriviNex.BaseLib.Presentation.ComponentModel
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Contains the <b>BriviNex.BaseLibPresentation.ComponentModel</b> library API.
    /// </summary>
    /// <remarks>
    /// 	<para>
    ///     Contains classes used for interaction with the <b>System.ComponentModel</b> namespace classes from
    /// the .NET Framework.
    ///     </para>
    ///     <para> For additional information please refer to the individual class and member pages.</para>
    /// </remarks>
    internal class NamespaceDoc
    {
    }
}
