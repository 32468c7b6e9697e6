/*
 * Declares a sorting extension method for a Windows Forms ListView that takes a sort direction;
 * its body checks through ContractUtils that the list view is not null.
 */
using JetBrains.Annotations;

using BriviNex.BaseLib.Diagnostics.Contracts;

namespace BriviNex.BaseLib.Forms.Common
{

internal static class ListViewExtension
{

    [System.Diagnostics.CodeAnalysis.SuppressMessage(@"Microsoft.Design", @"CA1062:ValidateArgumentsOfPublicMethods")]
    public static void SortGroups([NotNull] this System.Windows.Forms.ListView listView, bool ascending)
    {
        ContractUtils.RequiresNotNull(listView, nameof(listView));
    }

} // static class ListViewExtension

} // namespace BriviNex.BaseLib.Forms.Common
