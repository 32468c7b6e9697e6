using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.EasyOpc.UA.AddressSpace;

namespace BriviNex.EasyOpc.UA;

public sealed partial class UAServiceResult
{
	#region Properties

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[CanBeNull]
	private UALocalizedText LocalizedText
	{
		[ThrowsNothing]
		get => _localizedText;
        [ThrowsNothing]
		set => _localizedText = value;
    }

	#endregion

	#region Variables

    /// <summary>
    /// This lock object guards only the _text cache used by Text.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [NotNull]
	private readonly object _serialize = new object();

	#endregion

	#region Private properties

	/// <summary>
	/// Gets the XML namespace corresponding to this data contract.
	/// </summary>
	/// <value>
	/// The XML namespace corresponding to this data contract.
	/// </value>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	[NotNull]
	private string XmlNs
	{
		[ThrowsNothing]
		get => ObjectUtilities.DataContractStaticNamespace(this);
    }

	#endregion

	#region Private methods

	/// <summary>
	/// Creates and returns a deep clone of the instance.
	/// </summary>
	/// <returns>A deep clone of the instance.</returns>
	[NotNull]
	[ThrowsNothing]
	private UAServiceResult DeepClone()
	{
		return new UAServiceResult(this);
	}

	/// <summary>
	/// Clears the cached Text under the _serialize lock, so the next read of Text formats the
	/// current property values. The property setters call it.
	/// </summary>
	[ThrowsNothing]
	private void ClearTextCache()
	{
		lock (_serialize)
			_text = null;
	}

	/// <summary>
	/// Returns a value that indicates whether this instance is equal to the specified instance.
	/// </summary>
	/// <param name="other">The instance to compare with the current instance.</param>
	/// <returns>True if this instance is equal to <paramref name="other"/>;
	/// otherwise, false.</returns>
	[ThrowsNothing]
	private bool Equals([NotNull] UAServiceResult other)
	{
		// The comparison is by value. InnerResult uses the == operator, which recurses, and
		// Description compares only the text, not its culture.
		return StatusCode == other.StatusCode
			&& QualifiedSymbolicId == other.QualifiedSymbolicId
			&& InnerResult == other.InnerResult
			&& Description == other.Description
            && AdditionalInfo == other.AdditionalInfo;
	}

	/// <summary>
	/// Object invariant method, intended to ensure class validity.
	/// </summary>
	[ThrowsNothing]
	[UsedImplicitly]
	private void ObjectInvariant()
	{
	}

	[NotNull]
	[ThrowsNothing]
	private string ToDebugView()
	{
		var result = new StringBuilder();

		// Result code
        result.AppendFormat(CultureInfo.CurrentCulture, "Status Code: {{{0}}} = 0x{1:X8} ({1})", StatusCode, StatusCode.InternalValue);
		result.AppendLine();

		// Symbolic name
		if (!QualifiedSymbolicId.IsNull)
		{
			result.Append("Symbolic Name: ");
			result.Append((string)QualifiedSymbolicId);
			result.AppendLine();
		}

		// Description
		if (!UALocalizedText.IsNullOrEmpty(LocalizedText))
		{
			result.Append("Description: ");
			result.Append(Description?.TrimEnd());
			result.AppendLine();
		}

		// Additional Information
		if (!String.IsNullOrEmpty(AdditionalInfo))
		{
			result.Append("Additional Info: ");
			// Additional info that contains ">>> " is replaced with a placeholder, which keeps the
			// debug view short.
			result.Append((AdditionalInfo.Contains(">>> ")) ? "<ExceptionTrace>" : AdditionalInfo);
			result.AppendLine();
		}

		var resultLine = result.ToString();

		// Inner result
		if (InnerResult is not null)
		{
			var innerResultString = InnerResult.ToLongString();
			// This works the way ToLongString does. When the nested text repeats this result's
			// lines, only the part that differs is appended, after the "-=-=-" marker.
			if (!innerResultString.StartsWith(resultLine, StringComparison.Ordinal))
			{
				return resultLine + "-----" + Environment.NewLine + innerResultString;
			}
			else
			{
				return resultLine + "-=-=-" + innerResultString.Mid(resultLine.Length) + Environment.NewLine;
			}
		}

		return resultLine;
	}

	[NotNull]
	[ThrowsNothing]
	private string ToLongString()
	{
        string SingleResultLine(string message)
        {
            var result = new StringBuilder();

            // Result code
            string resultCodeString = StatusCode.ToString();
            // The braced status code is left out when the message already names it, as in "...:
            // BadTimeout.". This avoids showing it twice.
            if (!message.Contains(": " + resultCodeString + "."))
            {
                result.Append($"{{{resultCodeString}}}");
            }

            // Symbolic name
            if (!QualifiedSymbolicId.IsNull)
            {
                if (result.Length != 0)
                    result.Append("; ");
                result.Append((string)QualifiedSymbolicId);
            }

            if (!String.IsNullOrEmpty(message))
            {
                if (result.Length != 0)
                    result.Append(". ");
                result.Append(message.TrimEnd());
            }

            // Additional info that contains ">>> " is left out, which matches how the debug view
            // hides it.
            if (!String.IsNullOrEmpty(AdditionalInfo) && !AdditionalInfo.Contains(">>> "))
            {
                if (result.Length != 0)
                    result.AppendLine();
                result.Append($"++ {AdditionalInfo}");
            }

            return result.ToString();
        }

        // Message is never null here. The ?? "" only guards against a null status code
        // description.
        var thisResultLine = SingleResultLine(Message ?? "");

		// Inner result
		if (InnerResult is not null)
		{
			var innerResult = InnerResult.ToLongString();
            // A nested result that formats the same as this one is dropped. So is one that
            // contains only the bare status code text, because it would add nothing.
            if (innerResult == thisResultLine)
                return thisResultLine;
			if (innerResult == SingleResultLine(StatusCode.ToString() + "."))
				return thisResultLine;

			// For example, "A" with inner text "A; B" becomes "A --> ; B". Only the extra tail is
			// appended after the arrow.
			if (innerResult.StartsWith(thisResultLine, StringComparison.Ordinal))
			{
				// innerResult starts with resultLine; concatenate using only the difference from innerResult
				return thisResultLine + " --> " + innerResult.Mid(thisResultLine.Length);
			}
			else
			{
				// Concatenate on a new line
				return thisResultLine + Environment.NewLine + " --> " + innerResult;
			}
		}

		return thisResultLine;
	}

	[ThrowsNothing]
	private bool ShouldSerializeText()
	{
		// This is called through the ShouldSerialize pattern. Text is serialized only when it
		// differs from the text of a default instance.
		return (Text != DefaultText);
	}

	#endregion
}
