/*
 * Carries the binding exceptions reported by one event in a Collection that the constructor fills
 * from a snapshot of the given sequence. The private Reset and ShouldSerialize methods follow the
 * component-model naming pattern, so designers and serializers write the collection only when it
 * has entries and reset it by clearing it.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Testing;

namespace BriviNex.BaseLib.LiveBinding
{

////<summary>
//// Contains binding errors for <see cref="BindingExtenderCore.BindingErrors"/> event.
////</summary>
[CLSCompliant(true)]
[ComVisible(false)]
[Description("Contains binding errors for BindingExtenderCore.BindingErrors event.")]
[Designable]
[DisplayName("Binding Errors Event Arguments")]
[Tester("BriviNex.UnitTestLib.Testers.ShouldSerializeTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[TypeConverter(typeof(ExpandableObjectConverter))]
public class BindingErrorsEventArgs : EventArgs
{
    public BindingErrorsEventArgs([NotNull] IEnumerable<BindingException> bindingExceptions)
    {
        Always.RequiresNotNull(bindingExceptions, nameof(bindingExceptions));

        // ToList copies the sequence, so later changes to the source do not reach these event
        // args; an empty sequence gives an empty collection.
        this.BindingExceptions = new Collection<BindingException>(bindingExceptions.ToList());
    }

    ////<summary>
    //// Gets the collection of all binding exceptions reported during the given event.
    ////</summary>
    [Description("The binding exceptions being reported.")]
    [DisplayName("Binding Exceptions")]
    [ItemNotNull]
    [NotNull]
    [TypeConverter(typeof(CollectionConverter))]
    public Collection<BindingException> BindingExceptions { get; }

    // For XML serialization
    private void ResetBindingExceptions()
    {
        this.BindingExceptions.Clear();
    }

    // For XML serialization
    private bool ShouldSerializeBindingExceptions()
    {
        // An empty collection counts as the default value and is not serialized.
        return this.BindingExceptions.Count != 0;
    }
}
}
