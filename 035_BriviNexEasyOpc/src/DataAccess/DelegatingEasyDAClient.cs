using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Composition;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Threading;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.Generic;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{
/// <summary>
/// EasyDAClient that delegates calls to a specified other client.
/// </summary>
/// <remarks>
/// This class is an <b>EasyDAClient</b> that delegates all calls to a specified other client instance.
/// This is useful for implementing object composition instead of inheritance (chain of responsibility pattern, decorator pattern).
/// In such case, you do not directly instantiate the <b>EasyDAClient</b>.
/// Instead, it is instantiated and gets to your code through a constructor or other method.
/// Subsequently, you simply use it and dispose of it.
/// </remarks>
[ComVisible(false)]
[Designable]
[SuppressMessage("BriviNex.VSI", "CX5211:DesignableTypeBaseDesignable")]
[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.40.251.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
public class DelegatingEasyDAClient : ForwardingEasyDAClient
{
    /// <summary>
    /// Packs the caller's State and Callback into the State slot of the delegated subscription, so
    /// they can be recovered when the base client reports a change.
    /// </summary>
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    private class DelegationRecord
    {
        public DelegationRecord([CanBeNull] object state, [NotNull] EasyDAItemChangedEventHandler callback)
        {
            ContractUtils.RequiresNotNull(callback, "callback");

            this.State = state;
            this.Callback = callback;
        }

        [NotNull]
        public EasyDAItemChangedEventHandler Callback { get; private set; }

        [CanBeNull]
        public object State { get; private set; }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private void ObjectInvariant()
        {
            Contract.Invariant(
                this.Callback != null);
        }
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public DelegatingEasyDAClient()
        : this(new DummyEasyDAClient())
    {
    }


    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="baseClient">The base client.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public DelegatingEasyDAClient([NotNull] IEasyDAClient baseClient)
        : base(baseClient)
    {
        ContractUtils.RequiresNotNull(baseClient, "baseClient");
    }

    /// <summary>
    /// Delegates single subscribe arguments.
    /// </summary>
    /// <param name="itemSubscriptionArguments">Item subscription arguments.</param>
    /// <param name="baseClientCallback">The base client item changed callback function.</param>
    /// <returns>Delegated subscription arguments.</returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    public static EasyDAItemSubscriptionArguments DelegateArguments(
        [NotNull] EasyDAItemSubscriptionArguments itemSubscriptionArguments,
        [NotNull] EasyDAItemChangedEventHandler baseClientCallback)
    {
        ContractUtils.RequiresNotNull(itemSubscriptionArguments, "itemSubscriptionArguments");
        ContractUtils.RequiresNotNull(baseClientCallback, "baseClientCallback");
        ContractUtils.EnsuresNotNullResult<EasyDAItemSubscriptionArguments>();
        // A DelegationRecord is created when the caller passed a non-null State or Callback; when
        // both are null the delegated subscription carries null.
        return new EasyDAItemSubscriptionArguments(
            itemSubscriptionArguments.ServerDescriptor,
            itemSubscriptionArguments.ItemDescriptors,
            (itemSubscriptionArguments.State == null && itemSubscriptionArguments.Callback == null) ? null : new DelegationRecord(itemSubscriptionArguments.State, itemSubscriptionArguments.Callback),
            baseClientCallback,
            itemSubscriptionArguments.Options
            );
    }

    /// <summary>
    /// Delegates subscribe arguments array.
    /// </summary>
    /// <param name="itemSubscriptionArgumentsArray">Array of item subscription arguments.</param>
    /// <param name="baseClientCallback">The base client item changed callback function.</param>
    /// <returns>Delegated subscription argument array.</returns>
    [NotNull]
    public static EasyDAItemSubscriptionArguments[] DelegateArgumentsArray(
        [NotNull] EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray,
        [NotNull] EasyDAItemChangedEventHandler baseClientCallback)
    {
        ContractUtils.RequiresNotNull(itemSubscriptionArgumentsArray, "itemSubscriptionArgumentsArray");
        ContractUtils.RequiresNotNull(baseClientCallback, "baseClientCallback");
        ContractUtils.EnsuresNotNullResult<EasyDAItemSubscriptionArguments[]>();

        // Output has the same length and order as the input; an empty array gives an empty array.
        return itemSubscriptionArgumentsArray.Select(
            (arguments) => DelegateArguments(arguments, baseClientCallback)).ToArray();
    }

    /// <summary>
    /// Un-delegates event args.
    /// </summary>
    /// <param name="eventArgs"><b>ItemChanged</b> callback event arguments.</param>
    /// <returns>Un-delegated event arguments</returns>
    [NotNull]
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
    public static EasyDAItemChangedEventArgs UndelegateEventArgs([NotNull] EasyDAItemChangedEventArgs eventArgs)
    {
        ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
        // When a callback is present, the State must be present too, because the cast below
        // expects a DelegationRecord in it.
        Contract.Requires<ArgumentException>(
            (eventArgs == null) || (eventArgs.Arguments.Callback == null) || (eventArgs.Arguments.State != null));

      ContractUtils.EnsuresNotNullResult<EasyDAItemChangedEventArgs>();
      // Rebuilds the args with the caller's original State taken from the DelegationRecord; the
      // ResultList is passed through unchanged.
      return new EasyDAItemChangedEventArgs(
            ( (DelegationRecord)(eventArgs.Arguments.State) ).State,
            eventArgs.ResultList
            );
    }

    /// <summary>
    /// Delegates subscribe arguments array.
    /// </summary>
    /// <param name="itemSubscriptionArgumentsArray">Array of item subscription arguments.</param>
    /// <returns>Delegated subscription arguments array</returns>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Delegate")]
    protected override EasyDAItemSubscriptionArguments[] Delegate(
        EasyDAItemSubscriptionArguments[] itemSubscriptionArgumentsArray)
    {
        return DelegateArgumentsArray(itemSubscriptionArgumentsArray, BaseClientCallback);
    }


    /// <summary>
    /// Un-delegates event args.
    /// </summary>
    /// <param name="eventArgs"><b>ItemChanged</b> callback event arguments.</param>
    /// <returns>Un-delegated event arguments</returns>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undelegate")]
    protected override EasyDAItemChangedEventArgs Undelegate(EasyDAItemChangedEventArgs eventArgs)
    {
        return UndelegateEventArgs(eventArgs);
    }


    /// <summary>
    /// Every delegated subscription points at this method, so it is the single entry point for
    /// change notifications coming from the base client.
    /// </summary>
    [ContractVerification(false)]
    private void BaseClientCallback([NotNull] object sender, [NotNull] EasyDAItemChangedEventArgs eventArgs)
    {
        ContractUtils.RequiresNotNull(sender, "sender");
        ContractUtils.RequiresNotNull(eventArgs, "eventArgs");
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
    }
  }

}
