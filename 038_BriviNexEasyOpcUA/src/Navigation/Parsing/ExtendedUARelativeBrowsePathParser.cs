using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.EasyOpc.UA.AddressSpace.Parsing;

namespace BriviNex.EasyOpc.UA.Navigation.Parsing
{
	/// <summary>
	/// Parses UA relative browse paths in the extended (string) form. This parser accepts the standard Relative paths
	/// that are allowed by the <b>Table 118 from the OPC UA specification 1.02</b>, Part 4. This includes the optional
	/// reference type, optional reference inversion and the requirement to use only qualified names. Additional to this
	/// the extended form allows to use the toolkit extensions based on the Microsoft's Automation extensions
	/// described in the section '1.5 Examples' of 'OPC 30155' by the OPC Foundation. These extensions include the
	/// optional reference supertypes inclusion and the ability of the usage of node ids instead of browse names.
	/// </summary>
	/// <remarks>
	/// <para>Examples:</para>
	/// <para><c>ns=0;i=84</c></para>
	/// <para><c>ns=7;i=11493.19:Measurement.#Acceleration</c></para>
	/// <para><c>ns=3;s=TestDrive:[1]/Pressure</c></para>
	/// <para><c>ns=0;i=17108:Measurement/#Acceleration</c></para>
	/// <para>
	/// Some examples from the OPC specification:
	/// </para>
	/// <para>
	/// <b>ns=4;s=Methods:Init</b>, meaning the Method 'Init', which is defined by the 'Methods' object present in the
	/// name space 4.
	/// </para>
	/// <para>
	/// <b>ns=4;s=Methods#Init</b>, meaning the Method 'Init', which is defined by the Object 'Methods' present in the
	/// name space 4.
	/// </para>
	/// <para>
	/// <b>ns=4;s=WTF:Repository/#AllData</b>, meaning the behavior or 'knowledge' that can be found via the variable
	/// 'AllData' in the object 'WTF' in name space 4 in the object 'Repository'.
	/// </para>
	/// <para>
	/// <b>ns=4;s=PersistenceData.Users</b>, using standard hierarchical reference access to the table containing
	/// all confifgured users.
	/// </para>
	/// <para>
	/// This form follows the format defined by the <b>Table 118 - RelativePath BNF</b> from the OPC UA
	/// specification 1.02, Part 4. For the format of qualified names, this format uses the format defined by
	/// <b>Table 122 - SimpleAttributeOperand BNF</b>.
	/// </para>
	/// </remarks>
	[Serializable]
	[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
	internal sealed partial class ExtendedUARelativeBrowsePathParser : IUARelativeBrowsePathParser
	{
		/// <summary>
		/// Creates a new instance of the <see cref="ExtendedUARelativeBrowsePathParser"/> class, using the standard
		/// qualified name and node ID parsers.
		/// </summary>
		public ExtendedUARelativeBrowsePathParser()
			: this(UAQualifiedNameParser.Standard, UANodeIdParser.Standard)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="ExtendedUARelativeBrowsePathParser"/> class, using the given
		/// qualified name and node ID parsers.
		/// </summary>
		/// <param name="qualifiedNameParser">The qualified name parser.</param>
		/// <param name="nodeIdParser">The node ID parser.</param>
		/// <exception cref="ArgumentNullException">
		/// <para><paramref name="qualifiedNameParser"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// <para>- or -</para>
		/// <para><paramref name="nodeIdParser"/> is <b>null</b> (<b>Nothing</b> in Visual Basic).</para>
		/// </exception>
		public ExtendedUARelativeBrowsePathParser([NotNull] IUAQualifiedNameParser qualifiedNameParser,
			[NotNull] IUANodeIdParser nodeIdParser)
		{
			// Both parsers are required up front so every later parse can rely on them without
			// null checks, as the object invariant states.
			ContractUtils.RequiresNotNull(qualifiedNameParser, nameof(qualifiedNameParser));
			ContractUtils.RequiresNotNull(nodeIdParser, nameof(nodeIdParser));
			QualifiedNameParser = qualifiedNameParser;
			NodeIdParser = nodeIdParser;
		}

		/// <summary>
		/// The standard instance of the extended relative browse path parser.
		/// </summary>
		[NotNull]
		public static ExtendedUARelativeBrowsePathParser Standard
		{
			get
			{
				// Each access builds a fresh parser with the standard sub-parsers, so callers
				// never share one instance through this property.
				ContractUtils.EnsuresNotNullResult<ExtendedUARelativeBrowsePathParser>();
				return new ExtendedUARelativeBrowsePathParser();
			}
		}

		/// <summary>
		/// A name character is any valid string character that is not one of the path delimiters,
		/// so escaping is needed for those delimiters inside names.
		/// </summary>
		private static bool IsNameChar(char ch)
		{
			return
				IsValidStringCharacter(ch) &&
				!IsReservedChar(ch);
		}

		private static bool IsReservedChar(char ch)
		{
			// These are the path delimiters and modifiers: slash, dot and angle brackets start
			// references, colon separates the namespace, hash and exclamation mark mark
			// extensions, and ampersand escapes.
			return ("/.<>:#!&".IndexOf(ch) >= 0);
		}

		[SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "ch")]
		private static bool IsValidStringCharacter(char ch)
		{
			// Every character counts as valid, so IsNameChar reduces to excluding the reserved
			// set.
			return true;
		}

		/// <summary>
		/// The node ID parser used.
		/// </summary>
		[NotNull]
		public IUANodeIdParser NodeIdParser
		{ get; private set; }

		/// <summary>
		/// The qualified name parser used.
		/// </summary>
		[NotNull]
		public IUAQualifiedNameParser QualifiedNameParser
		{ get; private set; }

		[ContractInvariantMethod]
		[UsedImplicitly]
		private void ObjectInvariant()
		{
			// Both are set only by the constructor through private setters, so non-null holds for
			// the object's whole lifetime.
			Contract.Invariant(NodeIdParser != null);
			Contract.Invariant(QualifiedNameParser != null);
		}
	}
}
