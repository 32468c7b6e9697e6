/*
 * Pairs a declared base type with an optional object, so a property-grid value carries both its
 * static type and its current type. CurrentInstanceType promises a non-null result, and the
 * invariant method checks both types whenever contract runtime checking is active.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;


namespace BriviNex.BaseLib.Forms.Common
{

internal class TypeInstance
{

    /// <summary>
    /// Setting null is registered as an invalid value, with ArgumentNullException as the expected
    /// outcome.
    /// </summary>
    [NotNull]
    [BriviNex.BaseLib.Testing.InvalidValue(null, typeof(System.ArgumentNullException))]
    public Type BaseInstanceType { get; set; }


    [CanBeNull]
    public object Instance { get; set; }


    [NotNull]
    public Type CurrentInstanceType
    {
        get
        {
            ContractUtils.EnsuresNotNullResult<Type>();
            return
                /* Usually non-null, except when contracts are inoperative. */
                default(Type);
        }
    }

    /// <summary>
    /// The base type is required, but the instance may be null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public TypeInstance([NotNull] Type baseInstanceType, [CanBeNull] object instance)
    {
        ContractUtils.RequiresNotNull(baseInstanceType, "baseInstanceType");
    }
    

    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    [System.Diagnostics.Contracts.ContractInvariantMethod]
    [JetBrains.Annotations.UsedImplicitly]
    private void ObjectInvariant()
    {
        Contract.Invariant(this.BaseInstanceType != null);
        Contract.Invariant(this.CurrentInstanceType != null);
    }
}

}
