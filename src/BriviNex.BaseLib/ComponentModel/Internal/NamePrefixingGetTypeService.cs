using System;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel.Generic;

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Provides methods for getting a <see cref="Type"/> object from a type name, when prefixing of names is needed.
/// </summary>
/// <remarks>
/// <note type='implement'>This class is designed to decorate another <see cref="IGetTypeService"/> object.</note>
/// </remarks>
[ComVisible(false)]
[CLSCompliant(true)]
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
public class NamePrefixingGetTypeService : IGetTypeService
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="namePrefix">Type name prefix to use.</param>
	/// <param name="innerGetTypeService">Inner service to use.</param>
	/// <exception cref="ArgumentNullException"><paramref name="namePrefix"/> or <paramref name="innerGetTypeService"/> is <see langword="null"/>.</exception>
	[Throws(typeof(ArgumentNullException))]
	public NamePrefixingGetTypeService([NotNull] string namePrefix, [NotNull] IGetTypeService innerGetTypeService)
	{
		// Both arguments are checked before any field is set, so a failed check leaves no
		// half-built instance.
		Always.RequiresNotNull(namePrefix);
		Always.RequiresNotNull(innerGetTypeService);

		_innerGetTypeService = innerGetTypeService;
		_namePrefix = namePrefix;
	}

	[NotNull]
	private readonly IGetTypeService _innerGetTypeService;

	[NotNull]
	private readonly string _namePrefix;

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

		// The prefix is joined verbatim with no separator, so "System." plus "Int32" asks the
		// inner service for "System.Int32"; an empty prefix passes the name through unchanged. All
		// flags and the result are passed on untouched.
		return _innerGetTypeService.GetType((_namePrefix + typeName), mustFind, ignoreCase, abbreviations);
	}
}
