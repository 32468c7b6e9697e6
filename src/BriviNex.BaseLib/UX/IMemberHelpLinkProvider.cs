using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;


namespace BriviNex.BaseLib.UX;

/// <summary>
/// The interface of a help link provider for members.
/// </summary>
[CLSCompliant(true)]
[ComVisible(false)]
[InterfaceCompositor(typeof(MemberHelpLinkProviderCompositor))]
public interface IMemberHelpLinkProvider
{
    /// <summary>
    /// Gets the relevant help links for the particular member.
    /// </summary>
    /// <param name="memberDescriptor">
    /// Descriptor of a member.
    /// </param>
    /// <param name="cultureName">
    /// Culture name.
    /// </param>
    /// <returns>
    /// Enumerable collection of strings, each representing one URL. Can return an empty enumerable
    /// if no help links are found.
    /// </returns>
    [NotNull, ElementsCanBeNull]
    IEnumerable<string> FindHelpLinks(
        [NotNull] MemberDescriptor memberDescriptor,
        [NotNull] string cultureName);
}
