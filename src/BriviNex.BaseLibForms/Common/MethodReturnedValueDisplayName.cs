using System;
using System.Globalization;
using JetBrains.Annotations;
using BriviNex.BaseLib.Reflection.Extensions;
using BriviNex.BaseLib.Utilities.Internal;







namespace BriviNex.BaseLib.Forms.Common
{
/// <summary>
/// Display name of a method returned value.
/// </summary>
internal class MethodReturnedValueDisplayName : IPropertyDisplayName
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="returnedType">Returned type.
	/// </param>
	/// <param name="typeNameFormatInfo">Formatting method used for data types.
	/// </param>
	public MethodReturnedValueDisplayName([NotNull] Type returnedType, [CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
	{
		// Only references are stored; formatting is deferred to DisplayName.
		_returnedType = returnedType;
		_typeNameFormatInfo = typeNameFormatInfo;
	}

	/// <summary>
	/// Display name.
	/// </summary>
	public string DisplayName => string.Format(CultureInfo.CurrentCulture, Resource1.MethodReturnedValueDisplayName_MethodReturnType_TextFormat,
		TypeUtilitiesR.TypeToString(_returnedType, "", true, _typeNameFormatInfo));

	/// <summary>
	/// This method is a container for invariant validation code.
	/// </summary>
	// ReSharper disable once UnusedMember.Local
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	// Instantiation
	[NotNull]
	private readonly Type _returnedType;

	// Instantiation
	[CanBeNull]
	private readonly TypeNameFormatInfo _typeNameFormatInfo;
}
}
