using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Provides methods for getting a <see cref="Type"/> object from a full type name.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class SystemGetTypeService : IGetTypeService
{
	/// <summary>
	/// Constructor.
	/// </summary>
	[ThrowsNothing]
	private SystemGetTypeService()
	{
	}

	/// <summary>
	/// An instance of this class.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly SystemGetTypeService Instance = new SystemGetTypeService();

	/// <summary>
	/// Gets a <see cref="Type"/> object from a full type name.
	/// </summary>
	/// <param name="typeName">The name of the type.</param>
	/// <param name="mustFind">Determines whether the result must be found. If <see langword="true"/>, the
	/// result must be found, otherwise the method should throw an exception.</param>
	/// <param name="ignoreCase">Determines whether type name comparison should ignore case.</param>
	/// <param name="abbreviations">Determines whether abbreviations should be used.</param>
	/// <returns>A <see cref="ValueResult{T}"/> result. If successful, the <see cref="ValueResult{T}.Value"/> result
	/// value is the type, or <see langword="null"/> if the service is not able to find it. If failed, the <see cref="ValueResult{T}.Exception"/> property result value
	/// is <see cref="Exception"/> that represents the error.</returns>
	[Throws(typeof(ArgumentNullException))]
	public ValueResult<Type> GetType(string typeName, bool mustFind, bool ignoreCase, bool abbreviations)
	{
		// Only a null name is rejected here; an empty or malformed name is left to the type
		// utilities.
		Always.RequiresNotNull(typeName);

		// A non-null exception means the lookup failed; otherwise a null type means the name was
		// not found without an error.
		var exception = TypeUtilities.EnrichedTryGetType(typeName, mustFind, ignoreCase, out var type);
		if (exception != null)
			return ValueResult.Failure<Type>(exception);

		// Not finding the type gives a null result rather than a success wrapping null, so callers
		// must check the result itself for null.
		if (type is null)
			return null;

		return ValueResult.Success(type);
	}
}
