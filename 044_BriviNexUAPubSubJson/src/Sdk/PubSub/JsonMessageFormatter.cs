using System;
using System.Diagnostics;
using System.IO;
using System.Text;

using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Sdk.PubSub;
using Opc.Ua;

namespace BriviNex.UAPubSubJson.Sdk.PubSub
{
	/// <summary>
	/// JsonMessageFormatter.
	/// </summary>
	public abstract class JsonMessageFormatter : MessageFormatter
	{
		/// <summary>UTF-8 string encoding without byte order mark (BOM), as required by the OPC UA PubSub Json specification.</summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		protected static Encoding JsonEncoding
		{
			get { return LazyJsonEncoding.Value; }
		}

		/// <summary>
		/// Writes the new line as needed.
		/// </summary>
		/// <param name="textWriter">The text writer.</param>
		/// <param name="indentation">The indentation.</param>
		protected static void NewLineAsNeeded([NotNull] TextWriter textWriter, [CanBeNull] string indentation)
		{
			Always.RequiresNotNull(textWriter, nameof(textWriter));

			// A null indentation means compact output. An empty string still writes a line break
			// with no indentation after it.
			if (indentation != null)
			{
				textWriter.WriteLine();
				textWriter.Write(indentation);
			}
		}

		/// <summary>
		/// Gets the index of the indent level.
		/// </summary>
		/// <param name="jsonMessagePrettificationLevel">The prettification level.</param>
		/// <param name="jsonNetworkMessageContentMask">The network message content mask.</param>
		/// <returns>
		/// The indent level.
		/// </returns>
		[Pure]
		private static int GetIndentLevel(JsonMessagePrettificationLevel jsonMessagePrettificationLevel,
			JsonNetworkMessageContentMask jsonNetworkMessageContentMask)
		{
			// Each level goes one deeper when its enclosing element is present. A network header
			// wraps the data, a message array wraps the data set messages unless
			// SingleDataSetMessage is set, and a data set header wraps the data set fields. With
			// all three present the data set data sits at level 3, and with none of them at level
			// 1.
			int networkMessageLevel = 0;
			int networkMessageDataLevel = networkMessageLevel;
			if (jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.NetworkMessageHeader))
				networkMessageDataLevel += 1;
			int dataSetMessageLevel = networkMessageDataLevel;
			if (!jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.SingleDataSetMessage))
				dataSetMessageLevel += 1;
			int dataSetMessageDataLevel = dataSetMessageLevel;
			if (jsonNetworkMessageContentMask.HasFlag(JsonNetworkMessageContentMask.DataSetMessageHeader))
				dataSetMessageDataLevel += 1;

			switch (jsonMessagePrettificationLevel)
			{
				case JsonMessagePrettificationLevel.None:
					// This case never reaches GetIndentation, because a level of None returns null
					// there before this method is called.
					return -1;
				case JsonMessagePrettificationLevel.NetworkMessage:
					return networkMessageLevel;
				case JsonMessagePrettificationLevel.NetworkMessageData:
					return networkMessageDataLevel;
				case JsonMessagePrettificationLevel.DataSetMessage:
					return dataSetMessageLevel;
				case JsonMessagePrettificationLevel.DataSetMessageData:
					return dataSetMessageDataLevel;
				default:
					// Any level beyond DataSetMessageData indents one step deeper than the data
					// set message data.
					return dataSetMessageDataLevel + 1;
			}
		}

		/// <summary>
		/// Gets the required prettification level.
		/// </summary>
		/// <value>
		/// The required prettification level.
		/// </value>
		protected abstract JsonMessagePrettificationLevel RequiredPrettificationLevel { [Pure] get; }

		/// <summary>
		/// Gets or sets the message formatting parameters.
		/// </summary>
		/// <value>
		/// The message formatting parameters.
		/// </value>
		[InvalidValue(null, typeof(ArgumentNullException))]
		[NotNull]
		public JsonMessageFormattingParameters MessageFormattingParameters
		{
			get { return this._messageFormattingParameters; }
			set
			{
				Always.RequiresNotNull(value, nameof(value));

				this._messageFormattingParameters = value;
			}
		}

		/// <summary>
		/// Gets the indentation.
		/// </summary>
		/// <param name="offset">The offset.</param>
		/// <param name="jsonNetworkMessageContentMask">Optional value to use, instead of
		/// <see cref="P:MessageFormattingParameters.NetworkMessageContentMask"/>.
		/// </param>
		/// <returns></returns>
		[CanBeNull]
		protected string GetIndentation(int offset, JsonNetworkMessageContentMask jsonNetworkMessageContentMask)
		{
			Always.Requires(offset >= 0);

			// A null result means the output is written compactly, and NewLineAsNeeded then writes
			// nothing. Otherwise the result may be an empty string at level zero, which still
			// starts a new line.
			if (MessageFormattingParameters.PrettificationLevel < RequiredPrettificationLevel)
				return null;

			// Offset adds depth for nested elements below the required level. The Requires check
			// above keeps the offset from being negative.
			int level = GetIndentLevel(RequiredPrettificationLevel, jsonNetworkMessageContentMask) + offset;
			string result = MessageFormattingParameters.IndentChars.Repeat(level);
			return result;
		}

		#region Object invariant

		[UsedImplicitly]
		private void ObjectInvariant()
		{
		}

		#endregion

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private JsonMessageFormattingParameters _messageFormattingParameters = new JsonMessageFormattingParameters();

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[NotNull]
		private static readonly Lazy<Encoding> LazyJsonEncoding = new Lazy<Encoding>(
			() => new UTF8Encoding(encoderShouldEmitUTF8Identifier: false)
		);
	}
}
