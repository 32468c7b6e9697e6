using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using JetBrains.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Reflection.Extensions;







namespace BriviNex.BaseLib.Forms.Common
{
/// <summary>
/// Method parameter.
/// </summary>
internal class MethodParameter
{
	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="parameterInfo">Method parameter.
	/// </param>
	/// <param name="setToDefaultValue">TRUE means set the value to default at the construction time.
	/// </param>
	/// <param name="order">A property descriptor's order.
	/// </param>
	/// <param name="typeNameFormatInfo">Formatting method used for data types.
	/// </param>
	internal MethodParameter([NotNull] ParameterInfo parameterInfo, bool setToDefaultValue, int order,
		[CanBeNull] TypeNameFormatInfo typeNameFormatInfo)
	{
		ParameterInfo = parameterInfo;
		// The returned string is discarded; the call is made only to fill the in/out flags, which
		// must be set before the attribute list and descriptor below read them.
		parameterInfo.GetParameterString(true, Resource1.MethodParameter_MethodParameterDisplayName_TextFormat, out _isIn, out _isOut, typeNameFormatInfo);

		Attribute[] attributes = { new PropertyKindAttribute(GridItemKind.MethodParameter) };
		// Only an optional input parameter gets a DefaultValueAttribute, so the grid can show its
		// declared default as the unmodified value.
		if (_isIn && ParameterInfo.IsOptional)
			attributes = new Attribute[] { new PropertyKindAttribute(GridItemKind.MethodParameter), new DefaultValueAttribute(ParameterInfo.DefaultValue) };

		// The type is stripped of its by-reference marker so ref and out parameters are edited as
		// their element type; a parameter that is not input is read-only.
		AsPropertyDescriptor = new DynamicPropertyDescriptor(new MethodParameterDisplayName(parameterInfo, typeNameFormatInfo),
			parameterInfo.ParameterType.WithoutRef(), !_isIn, attributes, order)
		{
			Value = null,
			DefaultValue = DefaultValue,
			RestrictiveType = true,
			TypeNameFormatInfo = typeNameFormatInfo,
		};

		// Runs last because SetDefault writes through AsPropertyDescriptor, which is null until
		// the line above completes.
		if (setToDefaultValue)
		{
			SetDefault();
		}
	}

	/// <summary>
	/// Reports the method parameter.
	/// </summary>
	[NotNull]
	public ParameterInfo ParameterInfo { get; }

	/// <summary>
	/// Reports the <see cref="DynamicPropertyDescriptor"/> object corresponding to this <see cref="MethodParameter"/>.
	/// </summary>
	[NotNull]
	public DynamicPropertyDescriptor AsPropertyDescriptor { get; }

	/// <summary>
	/// IN parameter.
	/// </summary>
	public bool IsIn => _isIn;

	/// <summary>
	/// OUT parameter.
	/// </summary>
	public bool IsOut => _isOut;

	/// <summary>
	/// The no-input default value.
	/// </summary>
	[CanBeNull]
	public object DefaultValue => _isIn && ParameterInfo.IsOptional ? ParameterInfo.DefaultValue : ParameterInfo.ParameterType.GetDefault(_isIn);

	/// <summary>
	/// Set to the no-input default value.
	/// </summary>
	public void SetDefault()
	{
		// Output-only parameters keep their value, since it comes from the call rather than from
		// the user.
		if (!_isIn)
			return;

		AsPropertyDescriptor.Value = DefaultValue;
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
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly bool _isIn;

	// Instantiation
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private readonly bool _isOut;
}
}
