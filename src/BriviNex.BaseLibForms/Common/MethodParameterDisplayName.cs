using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Reflection.Extensions;







namespace BriviNex.BaseLib.Forms.Common
{
/// <summary>
/// Display name of a particular method parameter.
/// </summary>
internal class MethodParameterDisplayName : IPropertyDisplayName
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="parameterInfo">Method parameter.
	/// </param>
	/// <param name="typeNameFormatInfo">Formatting method used for data types.
	/// </param>
	public MethodParameterDisplayName([NotNull] ParameterInfo parameterInfo,
		[CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
	{
		// Only references are stored, so the display name follows the given format info and
		// parameter at the time it is read.
		_parameterInfo = parameterInfo;
		_typeNameFormatInfo = typeNameFormatInfo;
	}

	/// <summary>
	/// Display name.
	/// </summary>
	public string DisplayName
	{
		get
		{
			bool isIn, isOut;
			// The text is rebuilt on every read rather than cached; the in/out flags are required
			// by the call but ignored here.
			return _parameterInfo.GetParameterString(true, Resource1.MethodParameter_MethodParameterDisplayName_TextFormat, out isIn, out isOut, _typeNameFormatInfo);
		}
	}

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
	private readonly ParameterInfo _parameterInfo;

	// Instantiation
	[CanBeNull]
	private readonly TypeNameFormatInfo _typeNameFormatInfo;
}
}
