using System;
using System.ComponentModel;
using System.Diagnostics;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA;

public sealed partial class UAServiceResult
{
	/// <summary>
	/// Gets the default value for the <see cref="QualifiedSymbolicId"/> property.
	/// </summary>
	/// <value>
	/// The default value for the <see cref="QualifiedSymbolicId"/> property.
	/// </value>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	public static UAQualifiedName DefaultQualifiedSymbolicId
	{
		// A new result is created with new UAQualifiedName(), and
		// ShouldSerializeQualifiedSymbolicId compares against this value. Those two must stay
		// equal, or a default instance will report that the name needs serializing.
		[ThrowsNothing]
		get => UAQualifiedName.Null;
	}

	/// <summary>
	/// Returns a value that indicates whether the values of two specified <see cref="UAServiceResult"/>
	/// instances are equal.
	/// </summary>
	/// <param name="left">The instance on the left side.</param>
	/// <param name="right">The instance on the right side.</param>
	/// <returns>True if the instances are equal, false otherwise.</returns>
	[ThrowsNothing]
	public static bool operator ==([CanBeNull] UAServiceResult left, [CanBeNull] UAServiceResult right)
	{
		// This calls the static object.Equals, which handles either side being null and then uses
		// the overridden Equals(object) for value comparison.
		return Equals(left, right);
	}

	/// <summary>
	/// Returns a value that indicates whether the values of two specified <see cref="UAServiceResult"/>
	/// instances are not equal.
	/// </summary>
	/// <param name="left">The instance on the left side.</param>
	/// <param name="right">The instance on the right side.</param>
	/// <returns>True if the instances are not equal, false otherwise.</returns>
	[ThrowsNothing]
	public static bool operator !=([CanBeNull] UAServiceResult left, [CanBeNull] UAServiceResult right)
	{
		return !Equals(left, right);
	}

	/// <summary>
	/// Converts the specified <see cref="UAServiceResult"/> instance to the <see cref="UACodeBits"/> value.
	/// </summary>
	/// <param name="serviceResult">The source instance.</param>
	/// <returns>The <see cref="UACodeBits"/> value that is equivalent to
	/// the <see cref="UAServiceResult"/> instance.</returns>
	[ThrowsNothing]
	public static implicit operator UACodeBits([CanBeNull] UAServiceResult serviceResult)
	{
		// A null result converts to UACodeBits.Good. Code that converts null gets success, not an
		// error.
		return serviceResult?.ToUACodeBits() ?? UACodeBits.Good;
	}


	// Private properties

	#region DefaultStatusCode

	/// <summary>
	/// Gets the default value for the <see cref="UAServiceResult.StatusCode"/> property.
	/// </summary>
	/// <value>
	/// The default value for the <see cref="StatusCode"/> property.
	/// </value>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static UAStatusCode DefaultStatusCode
	{
		// A new instance is returned on every call. The ShouldSerializeStatusCode check and the
		// XML default therefore depend on UAStatusCode comparing by value.
		[ThrowsNothing]
		get => new UAStatusCode();
	}

	#endregion

	#region DefaultText

	/// <summary>
	/// Gets the default value for the <see cref="UAServiceResult.Text"/> property.
	/// </summary>
	/// <value>
	/// The default value for the <see cref="Text"/> property.
	/// </value>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private static string DefaultText
	{
		// A throwaway default result is built on every read and its formatted Text is taken.
		// ShouldSerializeText relies on this.
		[ThrowsNothing]
		get => new UAServiceResult().Text;
	}

	#endregion


	#region AdditionalInfo

	/// <summary>
	/// Gets or sets the value of the <see cref="AdditionalInfo"/> property.
	/// </summary>
	[DefaultValue("")]
	[Description("Additional diagnostic/debugging information associated with the operation.")]
	[DisplayName("Additional Info")]
	[InvalidValue(null, typeof(ArgumentNullException))]
	[NotNull]
	[PropertyBehavior(true)]
	[ValidValues(typeof(string))]
	[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public string AdditionalInfo
	{
		[ThrowsNothing]
		get => _additionalInfo;
		[Throws(typeof(ArgumentNullException))]
		set
		{
			// Through the COM interface a null is turned into "" before it reaches here. Direct
			// callers get an ArgumentNullException instead.
			Always.RequiresNotNull(value, nameof(value));
			_additionalInfo = value;
			ClearTextCache();
        }
	}

	#endregion

	#region Description

	/// <summary>
	/// Gets or sets the value of the <see cref="Description"/> property.
	/// </summary>
	[DefaultValue(null)]
	[Description("The localized description for the service result, as provided by the server.")]
	[DisplayName("Description")]
	[PropertyBehavior(true)]
	[ThrowsNothing]
	[ValidValue(null)]
	[ValidValues(typeof(string))]
	[ValidValues("BriviNex.BaseLibFactory.StringInstances, BriviNex.BaseLibFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	public string Description
	{
		// The value is read and written through LocalizedText, so Description only reflects the
		// Text part of the localized text.
		get => LocalizedText?.Text;
		// Null clears the localized text. An empty string keeps an empty localized text instead.
		set
		{
			LocalizedText = value == null ? null : new UALocalizedText(value);
			ClearTextCache();
		}
	}

	#endregion

	#region InnerResult

	/// <summary>
	/// Gets or sets the value of the <see cref="InnerResult"/> property.
	/// </summary>
	[DefaultValue(null)]
	[Description("Nested error information.")]
	[DisplayName("Inner Result")]
	[PropertyBehavior(true)]
	[ThrowsNothing]
	[ValidValues("BriviNex.EasyOpcFactory.UA.UAServiceResultInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[ValidValues(typeof(UAServiceResult))]
	public UAServiceResult InnerResult
	{
		get => _innerResult;
		set
		{
			_innerResult = value;
			ClearTextCache();
		}
	}

	#endregion

	#region Message

	/// <summary>
	/// Gets the value of the <see cref="Message"/> property.
	/// </summary>
	[DefaultValue("")]
	[Description("The message associated with the service result. "
		+ "The component tries to fill it in if no text is provided by the server. Empty if no description is available.")]
	[DisplayName("Message")]
	public string Message
	{
		[ThrowsNothing]
		get
		{
			// Null or empty falls back to the status code's own description. In the other case,
			// for example "Bad node " becomes "Bad node.": trailing space is trimmed and a period
			// is added only if one is missing.
			string message = Description;
			if (String.IsNullOrEmpty(message))
			{
				// No description specified, return the result description
				return StatusCode.Description;
			}

			message = message.TrimEnd();
			// A culture-sensitive comparison is used here.
			if (!message.EndsWith(".", StringComparison.CurrentCulture))
			{
				message += ".";
			}

			return message;
		}
	}

	#endregion

	#region QualifiedSymbolicId

	/// <summary>
	/// Gets or sets the value of the <see cref="QualifiedSymbolicId"/> property.
	/// </summary>
	[Description("The qualified name of the symbolic identifier associated with the status code.")]
	[DisplayName("Qualified Symbolic ID")]
	[InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
	[ValidValues("BriviNex.EasyOpcFactory.UA.AddressSpace.UAQualifiedNameInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[ValidValues(typeof(UAQualifiedName))]
	public UAQualifiedName QualifiedSymbolicId
	{
		[ThrowsNothing]
		get => _qualifiedSymbolicId;
		[Throws(typeof(ArgumentNullException))]
		set
		{
			Always.RequiresNotNull(value, nameof(value));
			_qualifiedSymbolicId = value;
			ClearTextCache();
        }
	}

	#endregion

	#region Text

	/// <summary>
	/// Gets the value of the <see cref="Text"/> property.
	/// </summary>
	[Description("Returns a formatted string with the contents of the service result.")]
	[DisplayName("Text")]
	[ThrowsNothing]
	public string Text
	{
		get
		{
			// The lock stops two threads from computing the cached text at the same time. Both
			// would still see an equal string, but the assignment happens only once.
			lock (_serialize)
			{
				if (_text == null)
					_text = ToLongString();
				return _text;
			}
		}
	}

	#endregion

	#region StatusCode

	/// <summary>
	/// Gets or sets the value of the <see cref="StatusCode"/> property.
	/// </summary>
	[Description("The status code associated with the service result.")]
	[DisplayName("Status Code")]
	[InvalidValue(null, typeof(ArgumentNullException))]
    [PropertyBehavior(true)]
	[ValidValues("BriviNex.EasyOpcFactory.UA.UAStatusCodeInstances, BriviNex.EasyOpcFactory, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
	[ValidValues(typeof(UAStatusCode))]
	public UAStatusCode StatusCode
	{
		[ThrowsNothing]
		get => _statusCode;
		[Throws(typeof(ArgumentNullException))]
		set
		{
            Always.RequiresNotNull(value, nameof(value));
			_statusCode = value;
			ClearTextCache();
        }
	}

	#endregion
}
