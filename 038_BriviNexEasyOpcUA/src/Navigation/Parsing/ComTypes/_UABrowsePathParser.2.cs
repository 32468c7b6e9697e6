using System;
using System.Diagnostics.CodeAnalysis;
using Interop = System.Runtime.InteropServices;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Comparison;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Globalization;
using BriviNex.EasyOpc.UA;
using System.Runtime.CompilerServices;
using BriviNex.BaseLib.Data;
using BriviNex.BaseLib.Testing;
using System.ComponentModel;
using System.Diagnostics.Contracts;

namespace BriviNex.EasyOpc.UA.Navigation.Parsing.ComTypes
{
	/// <summary>
	/// A parser for OPC-UA absolute and relative browse paths.
	/// </summary>
	[ComVisible(true)]
	[Description("A parser for OPC-UA absolute and relative browse paths.")]
	[Guid("7535B40D-25FC-4689-93FC-DA9D3C0654FB")]
	[InterfaceKind(ComInterfaceKind.InterfaceIsIDispatch)]
	[SuppressMessage("Microsoft.Naming", "CA1707:IdentifiersShouldNotContainUnderscores")]
	[SuppressMessage("Microsoft.Naming", "CA1715:IdentifiersShouldHaveCorrectPrefix", MessageId = "I")]
	[CLSCompliant(false)]
	[ContractClass(typeof(_UABrowsePathParserContract))]
	public interface _UABrowsePathParser
	{
		/// <summary>
		/// Gets the Type of the current instance.
		/// </summary>
		[CanBeNull]
		[Description("Gets the Type of the current instance.")]
		[SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
		[SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "GetType")]
		Type GetType();

		/// <summary>
		/// The display string for the current object.
		/// </summary>
		[DispId(0)]
		[CanBeNull]
		string DisplayString
		{
			// Dispatch id zero makes this the default member for COM clients that read the parser
			// as a value.
			[Description("The display string for the current object.")]
			get;
		}

		/// <summary>
		/// The base path for relative input paths. A null browse path if none given.
		/// </summary>
		[NotNull]
		[InvalidValue(null, typeof(ArgumentNullException))]
		UABrowsePath BasePath
		{
			// The value is never null; when no base is given it holds a null browse path rather
			// than a null reference.
			[Description("The base path for relative input paths. A null browse path if none given.")]
			get;
			// Assigning null throws ArgumentNullException, so clear the base by assigning a null
			// browse path instead.
			set;
		}

		/// <summary>
		/// The namespace URI to be used with all elements that do not explicitly specify a namespace.
		/// </summary>
		[CanBeNull]
		[SuppressMessage("Microsoft.Design", "CA1056:UriPropertiesShouldNotBeStrings")]
		string DefaultNamespaceUriString
		{
			// Browse names that carry no namespace of their own are resolved with this URI; it may
			// be null when there is no default.
			[Description("The namespace URI to be used with all elements that do not explicitly specify a namespace.")]
			get;
			set;
		}

		/// <summary>
		/// The parsing flags to be used.
		/// </summary>
		[SuppressMessage("Microsoft.Naming", "CA1726:UsePreferredTerms", MessageId = "Flags")]
		UABrowsePathParsingFlags ParsingFlags
		{
			// Flags may be combined; ExtendedSyntax turns on the extended grammar for the paths
			// parsed after it is set.
			[Description("The parsing flags to be used.")]
			get;
			// A new value affects only parses made after it is assigned.
			set;
		}

		/// <summary>
		/// Determines whether a given browse path string determines an absolute browse path.
		/// </summary>
		[Description("Determines whether a given browse path string determines an absolute browse path.")]
		bool IsAbsolute([CanBeNull] string value);

		/// <summary>
		/// Parses a string containing an absolute browse path, and returns a corresponding browse path object.
		/// </summary>
		[Description("Parses a string containing an absolute browse path, and returns a corresponding browse path object.")]
		[NotNull]
		UABrowsePath Parse([CanBeNull] string value);

		/// <summary>
		/// Parses a string containing a relative browse path, and returns a corresponding browse path element collection.
		/// </summary>
		[Description("Parses a string containing a relative browse path, and returns a corresponding browse path element collection.")]
		[NotNull]
		UABrowsePathElementCollection ParseRelative([CanBeNull] string value);

		/// <summary>
		/// Attempts to parse a string containing an absolute browse path.
		/// </summary>
		[Description("Attempts to parse a string containing an absolute browse path.")]
		[SuppressMessage("Microsoft.Design", "CA1007:UseGenericsWhereAppropriate")]
		[SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "1#")]
		[CanBeNull]
		StringParsingError TryParse([CanBeNull] string value, [NotNull] out object browsePath);

		/// <summary>
		/// Attempts to parse a string containing a relative browse path.
		/// </summary>
		[Description("Attempts to parse a string containing a relative browse path.")]
		[CanBeNull]
		StringParsingError TryParseRelative([CanBeNull] string value, [NotNull] object browsePathElementCollection);
	}

}
