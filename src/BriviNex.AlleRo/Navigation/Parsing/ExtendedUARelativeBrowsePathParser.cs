#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;

using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Text;
using BriviNex.EasyOpc.UA.AddressSpace;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing;
using BriviNex.EasyOpc.UA.Navigation.Parsing.ComTypes;
using BriviNex.EasyOpc.UA.ValueDomains;

using BriviNex.EasyOpc.UA.Navigation.Extensions;

#endregion

namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
	/// <summary>
	/// Extended parser of UA relative browse path, supporting the extended formatting rules described in Appendix 7.21.3 in the OPC UA Part 4 specification.
	/// </summary>
	[Serializable]
	internal sealed class ExtendedUARelativeBrowsePathParser: IUARelativeBrowsePathParser
	{
		[UsedImplicitly]
		// ReSharper disable once UnusedMember.Local
		private void ObjectInvariant()
		{
			// Nothing.
		}

		/// <summary>
		/// Creates a new instance of <see cref="ExtendedUARelativeBrowsePathParser"/> class
		/// with default qualified name and node Id parsers.
		/// </summary>
		public ExtendedUARelativeBrowsePathParser(): this(UAQualifiedNameParser.Standard,
			UANodeIdParser.Standard)
		{
			// Nothing.
		}

		/// <summary>
		/// Creates a new instance of <see cref="ExtendedUARelativeBrowsePathParser"/> class
		/// with caller-specified qualified name and node Id parsers.
		/// </summary>
		/// <param name="qualifiedNameParser">The qualified name parser.</param>
		/// <param name="nodeIdParser">The node Id parser.</param>
		public ExtendedUARelativeBrowsePathParser([NotNull] IUAQualifiedNameParser qualifiedNameParser,
			[NotNull] IUANodeIdParser nodeIdParser)
		{
			// The arguments are not null-checked here, so a null parser fails only when it is
			// first used.
			NodeIdParser = nodeIdParser;
			QualifiedNameParser = qualifiedNameParser;
		}

		/// <summary>
		/// A standard parser.
		/// </summary>
		[NotNull]
		public static ExtendedUARelativeBrowsePathParser Standard => new ExtendedUARelativeBrowsePathParser();

		private static bool IsNameChar(char ch)
		{
			return IsValidStringCharacter(ch) && !IsReservedChar(ch);
		}

		private static bool IsReservedChar(char ch)
		{
			// These delimiters have to be escaped with '&' inside a standard name.
			return "/.<>:#!&".IndexOf(ch) >= 0;
		}

		private static bool IsValidStringCharacter(char ch)
		{
			// All characters are valid (including \0), by Specification.
			return true;
		}

		[CanBeNull]
		private static IStringParsingError TryConsumeBrowseName([NotNull] string value, out int namespaceIndex, [CanBeNull] out string name,
			[CanBeNull] out string remainder)
		{
			namespaceIndex = -1;
			name = null;
			remainder = value;

			// Both a reference name and a target name need at least one character.
			if (remainder.IsEmpty())
				return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.BrowseNameExpected);

			// Opening "0:" part.
			if (char.IsDigit(remainder[0]))
			{
				// Namespace index
				int length = 0;
				do
				{
					length++;
				} while (length < remainder.Length && char.IsDigit(remainder, length));
				// int.TryParse fails on digit runs longer than int's range and gives
				// InvalidNamespaceIndex; no 16-bit limit is applied here.
				if (!int.TryParse(remainder.Left(length), NumberStyles.Integer, CultureInfo.InvariantCulture, out namespaceIndex))
					return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.InvalidNamespaceIndex);
				remainder = remainder.Substring(length);
				if (remainder.Length == 0 || remainder[0] != ':')
					return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.NamespaceDelimiterExpected);
				remainder = remainder.Substring(1);
			}

			// Browse name (consume the maximum length)
			var nameBuilder = new StringBuilder();
			int i = 0;
			while ((i < remainder.Length))
			{
				char ch = remainder[i];
				// '&' takes the next character as it is, whether reserved or not; "a&.b" yields
				// "a.b".
				if (ch == '&')
				{
					i++;
					if (i >= remainder.Length)
					{
						// The remainder is cleared so the caller gets no partial input along with
						// the error.
						remainder = "";
						return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.IncompleteCharacterEscape);
					}

					ch = remainder[i];
					nameBuilder.Append(ch);
					i++;
				}
				else if (IsNameChar(ch))
				{
					nameBuilder.Append(ch);
					i++;
				}
				else
					break;
			}

			name = nameBuilder.ToString();
			// Parsing stops at the first unescaped reserved character, which stays in the
			// remainder for the caller.
			remainder = remainder.Substring(i);

			// Check result.
			if (name.IsEmpty())
				return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.NameExpected);

			// All went fine.
			return null;
		}

		[NotNull]
		public IUANodeIdParser NodeIdParser { get; }

		[NotNull]
		public IUAQualifiedNameParser QualifiedNameParser { get; }

		#region IUARelativeBrowsePathParser members

		[CanBeNull]
		public IStringParsingError TryParse([NotNull] string value,
			[ValueDomain(typeof(UANamespaceUriStringValueDomain))] [CanBeNull] string defaultNamespaceUriString,
			[NotNull, ItemNotNull] UABrowsePathElementCollection browsePathElementCollection)
		{
			string remainder = value;

			// Unlike the basic parser, empty input is an error, not an empty path.
			if (remainder.IsEmpty())
			{
				return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.EmptyRelativePath);
			}

			// Each pass reads one element, a reference specifier followed by a target, until the
			// input runs out.
			do
			{
				//// Element type.
				UABrowsePathElementType type;
				// When parsing extended reference syntax, this will be false when '#' appears at the first position.
				bool includeSubtypes = true;
				UANodeId referenceTypeId = null;

				// Every element has to open with '/', '.' or '<'; a bare leading name is rejected.
				switch (remainder[0])
				{
					//// <ExtRefSpecifier> ::= '/',
					case '/':
						type = UABrowsePathElementType.AnyHierarchical;
						remainder = remainder.Substring(1);
						break;
					//// <ExtRefSpecifier> ::= '.',
					case '.':
						type = UABrowsePathElementType.AnyComponent;
						remainder = remainder.Substring(1);
						break;
					//// Reference type, enclosed in '<' and '>'.
					case '<':
						remainder = remainder.Substring(1);
						{
							IStringParsingError error;
							string newRemainder;
							error = TryConsumeReferenceType(remainder, defaultNamespaceUriString, out type, out referenceTypeId, out includeSubtypes, out newRemainder);
							if (error != null)
								return error;
							remainder = newRemainder;
						}
						// The reference type has to be closed with '>', as in
						// "<HasComponent>Name".
						if (remainder.IsEmpty() || remainder[0] != '>')
							return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.ReferenceTypeEndCharacterExpected);
						remainder = remainder.Substring(1);
						break;
					default:
						return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.InvalidReferenceTypeCharacter);
				}

				//// Target name, either standard or enclosed in '[' and ']'.
				{
					IStringParsingError error;
					UAQualifiedName targetName;
					string newRemainder;
					error = TryConsumeTarget(remainder, defaultNamespaceUriString, out targetName, out newRemainder);
					if (error != null)
						return error;
					remainder = newRemainder;

					//// It is perfectly OK to have an implied reference type without maintaining
					//// its original format in the collection.
					var browsePathElement = type.ReferenceTypeImplied()
						? new UABrowsePathElement(type, targetName)
						: new UABrowsePathElement(type, targetName, referenceTypeId, includeSubtypes);
					// Elements are added as they are parsed, so on an error the collection keeps
					// the elements already parsed.
					browsePathElementCollection.Add(browsePathElement);
				}
			} while (!remainder.IsEmpty());

			return null;
		}

		#endregion

		#region Private methods

		[CanBeNull]
		private IStringParsingError TryConsumeExtendedReference([NotNull] string value, [CanBeNull] out UANodeId referenceTypeId,
			[CanBeNull] out string remainder)
		{
			remainder = value;

			// Parse and unescape the characters up to the closing ']'.
			string extNodeIdString;
			// The predicate looks only at the first character, so an unescaped ']' ends the text
			// and a '&]' stays in it.
			CharacterEscaped.Ampersand.ParseAndUnescapeUntil(remainder, s => s[0] == ']', out extNodeIdString, out remainder);

			var error = NodeIdParser.TryParse(extNodeIdString, out referenceTypeId);
			if (error != null)
				return error;

			return null;
		}

		[CanBeNull]
		private IStringParsingError TryConsumeReference([NotNull] string value, [ValueDomain(typeof(UANamespaceUriStringValueDomain))] [CanBeNull] string defaultNamespaceUriString,
			[CanBeNull] out UANodeId referenceTypeId, [CanBeNull] out string remainder)
		{
			referenceTypeId = null;
			remainder = value;

			if (remainder.IsEmpty())
				return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.StandardOrExtendedReferenceExpected);

			// '[' starts an extended reference written as a full node id, as in "<[ns=0;i=33]>".
			if (remainder[0] == '[')
			{
				remainder = remainder.Substring(1);

				// It is an extended reference
				{
					var error = TryConsumeExtendedReference(remainder, out referenceTypeId, out remainder);
					if (error != null)
						return error;
				}

				// ']' has to be left in the remainder by the unescaping step; its absence means
				// the bracket was never closed.
				if (remainder.IsEmpty() || remainder[0] != ']')
					return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.ArgumentEndCharacterExpected);
				remainder = remainder.Substring(1);

				// All went fine
				return null;
			}

			// It is a standard reference
			return TryConsumeStandardReference(remainder, defaultNamespaceUriString, out referenceTypeId, out remainder);
		}

		[CanBeNull]
		private IStringParsingError TryConsumeReferenceType([NotNull] string value,
			[ValueDomain(typeof(UANamespaceUriStringValueDomain))] [CanBeNull] string defaultNamespaceUriString, out UABrowsePathElementType elementType,
			[CanBeNull] out UANodeId referenceTypeId, out bool includeSubtypes, [CanBeNull] out string remainder)
		{
			elementType = UABrowsePathElementType.ForwardReference;
			referenceTypeId = null;
			includeSubtypes = true;
			remainder = value;

			if (remainder.IsEmpty())
				return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.ReferenceOrModifierExpected);

			// Modifiers are allowed in the order '#' then '!' only; "<!#...>" passes '#' on to the
			// reference name, where it is a reserved character.
			if (remainder[0] == '#')
			{
				includeSubtypes = false;
				remainder = remainder.Substring(1);
			}

			// Checked again because "<#" can leave nothing after the modifier.
			if (remainder.IsEmpty())
				return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.ReferenceOrModifierExpected);

			if (remainder[0] == '!')
			{
				elementType = UABrowsePathElementType.InverseReference;
				remainder = remainder.Substring(1);
			}

			return TryConsumeReference(remainder, defaultNamespaceUriString, out referenceTypeId, out remainder);
		}

		[CanBeNull]
		private IStringParsingError TryConsumeStandardReference([NotNull] string value, [ValueDomain(typeof(UANamespaceUriStringValueDomain))] [CanBeNull] string defaultNamespaceUriString,
			[CanBeNull] out UANodeId referenceTypeId, [CanBeNull] out string remainder)
		{
			referenceTypeId = null;
			// Consume the maximum length for a reference name
			{
				// Escaped characters are unescaped here, so a reference name may contain '>' if it
				// is written "&>".
				var error = TryConsumeBrowseName(value, out int namespaceIndex, out string name, out remainder);
				if (error != null)
					return error;

				// Resolve browse name into an actual Node Id
				return UABrowsePathParserUtilities.GetReferenceTypeId(namespaceIndex, name, defaultNamespaceUriString, out referenceTypeId);
			}
		}

		[CanBeNull]
		private IStringParsingError TryConsumeStandardTarget(
			[NotNull] string value,
			[ValueDomain(typeof(UANamespaceUriStringValueDomain))] [CanBeNull] string defaultNamespaceUriString,
			[CanBeNull] out UAQualifiedName targetName, [CanBeNull] out string remainder)
		{
			targetName = null;
			// Consume the maximum length for a target name
			{
				var error = TryConsumeBrowseName(value, out int namespaceIndex, out string name, out remainder);
				if (error != null)
					return error;

				// Resolve browse name into an actual qualified name
				return UABrowsePathParserUtilities.GetTargetName(namespaceIndex, name, defaultNamespaceUriString, out targetName);
			}
		}

		/// <summary>
		/// Consume a target part of the browse path element.
		/// </summary>
		/// <param name="value">A string representing the remainder of the browse path</param>
		/// <param name="defaultNamespaceUriString">Default namespace URI string.</param>
		/// <param name="targetName">Qualified name to be browsed</param>
		/// <param name="remainder">The remainder of the string to be parsed</param>
		/// <returns>Error occurring in the parsing process</returns>
		[CanBeNull]
		private IStringParsingError TryConsumeTarget([NotNull] string value,
			[ValueDomain(typeof(UANamespaceUriStringValueDomain))] [CanBeNull] string defaultNamespaceUriString,
			[CanBeNull] out UAQualifiedName targetName, [CanBeNull] out string remainder)
		{
			targetName = null;
			remainder = value;

			if (remainder.IsEmpty())
				return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.StandardOrExtendedTargetExpected);

			// '[' starts an extended target parsed by the qualified name parser rather than by the
			// standard name rules.
			if (remainder[0] == '[')
			{
				remainder = remainder.Substring(1);

				// It is an extended target
				{
					var error = TryConsumeExtendedTarget(remainder, out targetName, out remainder);
					if (error != null)
						return error;
				}

				if (remainder.IsEmpty() || remainder[0] != ']')
					return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.ArgumentEndCharacterExpected);
				remainder = remainder.Substring(1);

				// All went fine
				return null;
			}

			// It is a standard target
			return TryConsumeStandardTarget(remainder, defaultNamespaceUriString, out targetName, out remainder);
		}

		[CanBeNull]
		private IStringParsingError TryConsumeExtendedTarget([NotNull] string value, [CanBeNull] out UAQualifiedName targetName,
			[CanBeNull] out string remainder)
		{
			remainder = value;

			// Parse and unescape the characters up to the closing ']'.
			string extQualifiedName;
			// As with the extended reference, an unescaped ']' ends the text; the caller checks
			// that it is present and consumes it.
			CharacterEscaped.Ampersand.ParseAndUnescapeUntil(remainder, s => s[0] == ']', out extQualifiedName, out remainder);

			var error = QualifiedNameParser.TryParse(extQualifiedName, out targetName);
			if (error != null)
				return error;

			return null;
		}

		#endregion
	}
}
