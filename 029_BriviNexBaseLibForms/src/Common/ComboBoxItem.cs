/*
 * Describes one entry of an owner-drawn combo box: display text, an optional image given by key or
 * index, optional tooltip text and a free Tag object. ToString returns Text, which a ComboBox
 * shows for an item when no display member is set. The contract invariant requires Text to stay
 * non-null.
 */
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.Forms.Common
{
////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// Internal class.
/// </summary>
////////////////////////////////////////////////////////////////////////////////////////////////////

internal class ComboBoxItem
{

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public ComboBoxItem([NotNull][LocalizationRequired] string text)
    {
        // A null text fails here, before the object exists, which keeps the rule that the
        // invariant on Text checks.
        ContractUtils.RequiresNotNull(text, "text");
    }

    /// <summary>
    /// Setting null is declared invalid with ArgumentNullException, the same rule the invariant
    /// checks.
    /// </summary>
    [NotNull]
    [LocalizationRequired(true)]
    [InvalidValue(null, typeof(System.ArgumentNullException))]
    public string Text { get; set; }

    [CanBeNull]
    [LocalizationRequired(false)]
    public string ImageKey { get; set; }

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    public int ImageIndex { get; set; }

    [CanBeNull]
    [LocalizationRequired(true)]
    public string ToolTipText { get; set; }

    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [CanBeNull]
    public object Tag { get; set; }

    public override string ToString()
    {
        // Returns Text unchanged, so what the list shows and what Text holds stay the same.
        return Text;
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    private void ObjectInvariant()
    {
        // ReSharper disable InvocationIsSkipped
        System.Diagnostics.Contracts.Contract.Invariant(Text != null);
        // ReSharper restore InvocationIsSkipped
    }

}

}
