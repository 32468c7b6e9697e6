using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.IO;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.OperationModel.Generic;
using BriviNex.BaseLib.Testing;
using BriviNex.BaseLib.Utilities.Internal;

namespace BriviNex.BaseLib.ComponentModel.Internal;

/// <summary>
/// Provides methods for getting a <see cref="Type"/> object from a type code name in a namespace of
/// the <see cref="TypeCode"/> enumeration.
/// </summary>
[ComVisible(false)]
[CLSCompliant(true)]
[ExceptionContractVerification(true)]
[ExceptionContractAnnotation(true)]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
public class TypeCodeGetTypeService : IGetTypeService
{
	/// <summary>
	/// Constructor.
	/// </summary>
	[ThrowsNothing]
	private TypeCodeGetTypeService()
	{
	}

	/// <summary>
	/// An instance of this class.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly TypeCodeGetTypeService Instance = new TypeCodeGetTypeService();

	/// <summary>
	/// An instance of this class, decorated so that array ranks can be added to the type names.
	/// </summary>
	[NotNull]
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly IGetTypeService WithArrayRanks = new ArrayRanksAddingGetTypeService(Instance);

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
		Always.RequiresNotNull(typeName);

		// Type code names never contain a dot, so any qualified name is rejected at once: null
		// when not required, a failure otherwise.
		if (typeName.Contains('.'))
		{
			if (!mustFind)
				return null;
			else
				return ValueResult.Failure<Type>(new InvalidEnumArgumentException($@"Cannot get type from the type name ""{typeName}"", it cannot be a {nameof(TypeCode)}.")
					.SetErrorId("BriviNex.{33BDC03F}"));
		}

		var exception = EnumUtilities.TryParse(typeName, ignoreCase, abbreviations, out TypeCode typeCode);
		// When the type need not be found, a parse failure reported as an ArgumentException counts
		// as "not found". Any other exception is still returned as a failure.
		if (!mustFind && exception is ArgumentException)
			return null;
		if (exception != null)
			return ValueResult.Failure<Type>(exception);

		// Only codes up to String map to a runtime type; anything beyond it is treated as out of
		// range.
		if (typeCode > TypeCode.String)
		{
			if (!mustFind)
				return null;
			else
				return ValueResult.Failure<Type>(new InvalidEnumArgumentException($@"Cannot get type from the type name ""{typeName}"", value '{typeCode}' is outside the valid range.")
					.SetErrorId("BriviNex.{CE7356ED}"));
		}

		// At this point typeCode is known to be String or lower in the enumeration.
		return ValueResult.Success(TypeCodeUtilities.GetType(typeCode));
	}
}
