/*
 * Declares an empty class in this namespace, with no members.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Boxing;


namespace BriviNex.EasyOpc.Boxing.Redistributables
{
	class NamespaceDoc { }
}
