using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using BriviNex.BaseLib.Diagnostics.Contracts;
using JetBrains.Annotations;

namespace BriviNex.BaseLib.Forms.Common
{
    internal static class ListViewNoFlickerExtension
    {
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0")]
        public static void SetView([NotNull] this ListView listView, View view)
        {
            ContractUtils.RequiresNotNull(listView, "listView");
        }
    }
}
