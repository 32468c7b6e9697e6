using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.EasyOpc.UA.ValueDomains;

namespace BriviNex.EasyOpc.UA.AddressSpace
{
    /// <summary>
    /// <b>IUAQualifiedName</b> is the .NET interface of UAQualifiedName.
    /// </summary>
	[ComVisible(false)]
	[ExceptionContractAnnotation(true)]
	public interface IUAQualifiedName
	{
		/// <summary>
		/// expanded text of the qualified name
		/// </summary>

		[NotNull]
		string ExpandedText
		{
			// Includes the namespace, so two names with the same Name in different namespaces give
			// different text.
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// Determines whether the object is null
		/// </summary>
		bool IsNull
		{
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// The name.
		/// </summary>
		[NotNull]
		string Name
		{
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.
		/// </summary>
		[Category("General")]
		[Description(@"Namespace index. Can be used to determine the namespace instead of namespace URI. Not recommended.")]
		[DefaultValue(0)]
		int NamespaceIndex
		{
			// The index is server-specific. NamespaceUriString names the namespace without
			// depending on that server's table.
			[ThrowsNothing]
			get;
		}

		/// <summary>
		/// Namespace URI string. Determines the namespace of the qualified name.
		/// </summary>
		[NotNull]
		[ValueDomain(typeof(UANamespaceUriStringValueDomain))]
		string NamespaceUriString
		{
			[ThrowsNothing]
			get;
		}
	}
}
