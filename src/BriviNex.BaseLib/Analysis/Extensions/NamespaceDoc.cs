using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Analysis.Extensions
{

/// <summary>
/// <para>This namespace belongs to <em>Base Library</em> component.</para>
/// </summary>
/// <threadsafety static="true" instance="false"/>
/// <exceptionmodel>
///   <revalidation mode="notApplicable" />
/// </exceptionmodel>
[CompilerGenerated]
internal class NamespaceDoc
{
}

}
