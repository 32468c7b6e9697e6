/*
 * Declares an empty internal class, with no members, in the browsing forms namespace.
 */
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms;

namespace BriviNex.EasyOpc.Forms.Browsing
{
    internal class NamespaceDoc
    {
    }
}
