/*
 * Declares a member-less internal class, marked CompilerGenerated, in the Events namespace.
 */
using System.Runtime.CompilerServices;

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime.Events
{
    [CompilerGenerated]
    internal class NamespaceDoc
    {
    }
}
