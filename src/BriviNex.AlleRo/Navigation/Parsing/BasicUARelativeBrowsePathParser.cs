#region Using directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;


using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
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
	/// Basic parser of the UA relative browse path; parsing according to OPC UA Part 4, Appendix 7.21.
	/// </summary>
	[Serializable]
	internal sealed class BasicUARelativeBrowsePathParser: IUARelativeBrowsePathParser
	{
		[CanBeNull]
		private static IStringParsingError TryParseElement([NotNull] StringReader reader,
			[ValueDomain(typeof(UANamespaceUriStringValueDomain))] [CanBeNull] string defaultNamespaceUriString,
			[CanBeNull] out UABrowsePathElement browsePathElement)
		{
			// The out value stays null on every error return; only the success path at the end
			// assigns it.
			browsePathElement = null;

			// Start with default values, to be amended by the parsing process.
			var elementType = UABrowsePathElementType.AnyHierarchical;
			// Defaults apply when the element has no '<...>' part: hierarchical, subtypes
			// included, no reference type name.
			bool includeSubtypes = true;
			int referenceTypeNamespaceIndex = 0;
			string referenceTypeName = null;

			//// Parse reference information.
			// Check the element type first.
			switch (reader.Peek())
			{
				// '/' and '.' are consumed here so the browse name parse below begins at the name
				// itself.
				case '/':
					elementType = UABrowsePathElementType.AnyHierarchical;
					reader.Read();
					break;
				case '.':
					elementType = UABrowsePathElementType.AnyComponent;
					reader.Read();
					break;
				case '<':
					// The '#' modifier has to come before '!'; "<!#Name>" leaves '#' inside the
					// reference name.
					elementType = UABrowsePathElementType.ForwardReference;
					reader.Read();
					// Check for "No Subtypes" marker.
					if (reader.Peek() == '#')
					{
						includeSubtypes = false;
						reader.Read();
					}
					// Check for "Inverse Reference" marker.
					if (reader.Peek() == '!')
					{
						elementType = UABrowsePathElementType.InverseReference;
						reader.Read();
					}
					// Reads the reference type name together with its closing '>'.
					var error = ParseName(reader, true,
						out referenceTypeNamespaceIndex, out referenceTypeName);
					if (error != null)
						return error;
					break;
				// With no leading marker the element defaults to hierarchical and nothing is
				// consumed, so "Name" is read like "/Name".
				default:
					elementType = UABrowsePathElementType.AnyHierarchical;
					break;
			}

			//// Parse browse name.
			int targetNamespaceIndex;
			string targetName;
			// In a target name, '<', '/' and '.' end the name and begin the next element.
			var error2 = ParseName(reader, false,
				out targetNamespaceIndex, out targetName);
			if (error2 != null)
				return error2;

			//// Resolve names into index-based forms.
			if (defaultNamespaceUriString == null)
				return UABrowsePathParserUtilities.CreateError(UABrowsePathFormatErrorCode.NoDefaultNamespace);

			UAQualifiedName targetQualifiedName;
			var error3 = UABrowsePathParserUtilities.GetTargetName(targetNamespaceIndex, targetName, defaultNamespaceUriString, out targetQualifiedName);
			if (error3 != null)
				return error3;

			// Implied element types (hierarchical, component) are built without a reference type
			// id, and any parsed reference name goes unused.
			if (elementType.ReferenceTypeImplied())
			{
				browsePathElement = new UABrowsePathElement(elementType, targetQualifiedName);
			}
			else
			{
				UANodeId referenceTypeId;
				var error4 = UABrowsePathParserUtilities.GetReferenceTypeId(referenceTypeNamespaceIndex, referenceTypeName, defaultNamespaceUriString, out referenceTypeId);
				if (error4 != null)
					return error4;

				browsePathElement = new UABrowsePathElement(elementType, targetQualifiedName, referenceTypeId, includeSubtypes);
			}

			return null;
		}

		/// <summary>
		///   Parses a name from the reader.
		/// </summary>
		/// <remarks>
		///   BNF ([ ] denote the part that is not required): [&lt;][NamespaceIndex:] &lt;reference-name&gt; [&gt;]
		///   (the &lt; > here denote the actual angle bracket symbols in the string)
		/// </remarks>
		/// <param name="reader">Reader of the input string. The parse starts at the current position and leaves the remainder in the reader.</param>
		/// <param name="referenceName"> Is this a reference name? </param>
		/// <param name="namespaceIndex"> Namespace index (-1 if not in the path) </param>
		/// <param name="name"> The parsed name </param>
		/// <returns>Error occurring in the parsing process.</returns>
		[CanBeNull]
		private static IStringParsingError ParseName([NotNull] StringReader reader, bool referenceName, out int namespaceIndex, [CanBeNull] out string name)
		{
			// -1 marks a name written without a "N:" namespace prefix.
			namespaceIndex = -1;
			name = null;
			int index = -1;

			var builder = new StringBuilder();

			// Parse Namespace index
			var ch = reader.Peek();
			// Collects leading digits; a ':' right after them turns the digits into a namespace
			// index. Any other character leaves the digits in the builder as the start of the
			// name, so "12ab" reads as the name "12ab".
			for (int i = ch; i != -1; i = reader.Peek())
			{
				ch = i;
				if (!Char.IsDigit((char) i))
				{
					if (i == ':')
					{
						reader.Read();

						// Convert the string to number
						try
						{
							// ToUInt16 limits the index to 0 to 65535; "70000:" overflows, and ":"
							// with no digits gives a format error.
							index = Convert.ToUInt16(builder.ToString(), CultureInfo.InvariantCulture);
						}
						catch (FormatException)
						{
							return new StringParsingError(UABrowsePathFormatErrorCode.NamespaceIndexFormat,
								"The format of namespace index is invalid.");
						}
						catch (OverflowException)
						{
							return new StringParsingError(UABrowsePathFormatErrorCode.NamespaceIndexOverflow,
								"Namespace index overflow.");
						}
						builder.Length = 0;
					}
					break;
				}

				builder.Append((char) i);
				reader.Read();
			}

			// Parse Name, starting with the first character peeked.
			for (int i = reader.Peek(); i != -1; i = reader.Peek())
			{
				ch = i;
				// For a reference name, '>' closes the name and is consumed here.
				if (referenceName && i == '>')
				{
					reader.Read();
					break;
				}
				if (!referenceName && (i == '<' || i == '/' || i == '.'))
					break;

				// ReSharper disable once SwitchStatementMissingSomeCases
				switch (i)
				{
					// Reserved characters inside a name have to be escaped with '&'.
					case '!':
					case ':':
					case '<':
					case '>':
					case '/':
					case '.':
						return new StringParsingError(UABrowsePathFormatErrorCode.NameUnexpectedCharacter,
							String.Format(CultureInfo.CurrentCulture, "Unexpected character '{0}' in browse path/name.", (char) i));
					// Consumes '&' and appends the next character as it is, so "&/" yields '/'. If
					// '&' is the last character, Read returns -1 and that value is appended as a
					// char.
					case '&':
						// Check for character escapement
						int current = reader.Read();
						current = reader.Read();
						builder.Append((char)current);
						break;
					default:
						builder.Append((char) i);
						reader.Read();
						break;
				}
			}

			// ch holds the last character looked at; a reference name that reaches end of input
			// without '>' is rejected.
			if (referenceName && (ch != '>'))
			{
				return new StringParsingError(UABrowsePathFormatErrorCode.ReferenceTypeNameFraming,
					"Missing '>' for reference type name in browse path.");
			}

			// An empty target name is let through here; only an empty reference type name is an
			// error.
			if (builder.Length == 0)
			{
				if (referenceName)
				{
					return new StringParsingError(UABrowsePathFormatErrorCode.NoReferenceTypeName,
						"Reference type name is null in browse path.");
				}
			}

			namespaceIndex = index;
			name = builder.ToString();

			return null;
		}

		[CanBeNull]
		public IStringParsingError TryParse(
			[NotNull] string value,
			[ValueDomain(typeof(UANamespaceUriStringValueDomain))] [CanBeNull] string defaultNamespaceUriString,
			[NotNull, ItemNotNull] UABrowsePathElementCollection browsePathElementCollection)
		{
			// Null or empty input gives success with no elements added, which differs from the
			// extended parser.
			if (String.IsNullOrEmpty(value))
				return null;

			using (var reader = new StringReader(value))
			{
				// Loop through all elements of the path (starting with a type character, continuing through reference name etc.)
				while (reader.Peek() != -1)
				{
					UABrowsePathElement browsePathElement;
					// Every element consumes at least one character or returns an error, so this
					// loop ends.
					var error = TryParseElement(reader, defaultNamespaceUriString, out browsePathElement);
					if (error != null)
						return error;

					// Elements are added as they are parsed, so on an error the collection keeps
					// the elements already parsed.
					browsePathElementCollection.Add(browsePathElement);
				}
				return null;
			}
		}
	}
}
