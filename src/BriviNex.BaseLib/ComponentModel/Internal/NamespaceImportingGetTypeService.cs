using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.IO;

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Provides methods for getting a <see cref="Type"/> object from a full type name, including namespace imports
/// (akin to the "using" keyword in the C language family).
/// </summary>
/// <remarks>
/// <note type='implement'>This class is designed to decorate another <see cref="IGetTypeService"/> object.</note>
/// </remarks>
[ComVisible(false)]
[CLSCompliant(true)]
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
public class NamespaceImportingGetTypeService : IEnumerable<string>, IGetTypeService
{
	[ThrowsNothing]
	public IEnumerator<string> GetEnumerator()
	{
		// Enumerates the distinct imported namespaces, not the services in the compositor.
		return _namespaceSet.GetEnumerator();
	}

	[ThrowsNothing]
	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="innerGetTypeService">Inner service to use.</param>
	/// <exception cref="ArgumentNullException"><paramref name="innerGetTypeService"/> is <see langword="null"/>.</exception>
	[Throws(typeof(ArgumentNullException))]
	public NamespaceImportingGetTypeService([NotNull] IGetTypeService innerGetTypeService)
	{
		Always.RequiresNotNull(innerGetTypeService);

		_innerGetTypeService = innerGetTypeService;
		// The undecorated inner service is added first, so a name is tried as given before any
		// imported namespace is tried.
		_getTypeServiceCompositor.Add(_innerGetTypeService);
	}

	/// <summary>
	/// Adds a namespace.
	/// </summary>
	/// <param name="namespace">The name of the namespace to add.</param>
	[Throws(typeof(ArgumentNullException))]
	public void Add([NotNull] string @namespace)
	{
		Always.RequiresNotNull(@namespace);

		// The namespace is prefixed with a trailing dot, so adding "System" lets "Int32" resolve
		// as "System.Int32". Every prefixing service shares the same inner service.
		_getTypeServiceCompositor.Add(new NamePrefixingGetTypeService(@namespace + ".", _innerGetTypeService));
		// Adding a namespace twice adds a second prefixing service to the compositor even though
		// the set keeps only one copy, so enumeration shows it once.
		_namespaceSet.Add(@namespace);
	}

	[NotNull]
	[ItemNotNull]
	private readonly HashSet<string> _namespaceSet = new HashSet<string>();

	[NotNull]
	private readonly IGetTypeService _innerGetTypeService;

	[NotNull]
	[ItemNotNull]
	private readonly GetTypeServiceCompositor _getTypeServiceCompositor = new GetTypeServiceCompositor();

	/// <summary>
	/// Gets a <see cref="Type"/> object from a type name.
	/// </summary>
	/// <param name="typeName">The name of the type.</param>
	/// <param name="mustFind">Determines whether the result must be found. If <see langword="true"/>, the
	/// result must be found, otherwise the method should throw an exception. If <see langword="false"/>, result of <see langword="null"/>
	/// will be considered a success.</param>
	/// <param name="ignoreCase">Determines whether type name comparison should ignore case.</param>
	/// <param name="abbreviations">Determines whether abbreviations should be used.</param>
	/// <returns>A <see cref="ValueResult{T}"/> result. If successful, the <see cref="ValueResult{T}.Value"/> result
	/// value is the type, or <see langword="null"/> if the service is not able to find it. If failed, the <see cref="ValueResult{T}.Exception"/> property result value
	/// is <see cref="Exception"/> that represents the error.</returns>
	[Throws(typeof(ArgumentNullException))]
	public ValueResult<Type> GetType(string typeName, bool mustFind, bool ignoreCase, bool abbreviations)
	{
		Always.RequiresNotNull(typeName);

		// Lookup goes through the compositor over the bare inner service and every imported
		// namespace, in the order they were added.
		return _getTypeServiceCompositor.GetType(typeName, mustFind, ignoreCase, abbreviations);
	}
}
