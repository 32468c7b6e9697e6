using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Composition;

namespace BriviNex.BaseLib.UX;

/// <summary>
/// The interface of a help link provider for help descriptors of any kind (such as types, type locators,
/// member descriptors and member locators).
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[InterfaceCompositor(typeof(GeneralizedHelpLinkProviderCompositor))]
public interface IGeneralizedHelpLinkProvider
{
	/// <summary>
	/// Gets the relevant help links for the particular help descriptor.
	/// </summary>
	/// <param name="helpDescriptor">
	/// The object the help is wanted for.
	/// </param>
	/// <param name="cultureName">
	/// Culture name.
	/// </param>
	/// <returns>
	/// Enumerable collection of strings, each representing one URL. Can return an empty enumerable
	/// if no help links are found.
	/// </returns>
	[NotNull]
	IEnumerable<string> FindHelpLinks(
		[NotNull] object helpDescriptor,
		[NotNull] string cultureName);
}
