/*
 * Wraps a base client and checks the license before passing calls on. Before each read, write,
 * property read or browse it asks the static Licensing object whether Instance is licensed for the
 * NamedCaller's CallerName. A non-null exception from that check means the call is refused.
 * Multi-item calls then return one failed result per argument and never reach the base client.
 * Browse calls throw instead. Item-change notifications are checked again on every event, so a
 * check that fails after subscribing still affects later events. GetService exposes this object as
 * ILicensed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.DataAccess.AddressSpace;
using BriviNex.EasyOpc.DataAccess.OperationModel;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.DataAccess
{

/// <summary>
/// EasyDAClient that checks the license validity before delegating calls to a specified other client.
/// </summary>
[ComVisible(false)]
[Designable(false)]
[InheritTesters(false)]
[SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
public partial class LicensingEasyDAClient : DelegatingEasyDAClient, ILicensed
{
    /// <summary>
    /// Every failed result and every OpcException built in this class carries this code.
    /// </summary>
    private const int ErrorCode = -1;

    private const string OptionName = "EasyDAClient";

    /// <summary>
    /// Static, so one object serves every instance of this class. The class invariant below
    /// requires it to be non-null.
    /// </summary>
    [NotNull]
    private static readonly CommonLicensing Licensing;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="baseClient">The base client.</param>
    /// <param name="instance">The client instance whose license is checked.</param>
    /// <param name="namedCaller">The named caller.</param>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public LicensingEasyDAClient(
        [NotNull] IEasyDAClient baseClient,
        [NotNull] IEasyDAClient instance,
        [NotNull] INamedCaller namedCaller)
        : base(baseClient)
    {
        ContractUtils.RequiresNotNull(baseClient, "baseClient");
        ContractUtils.RequiresNotNull(instance, "instance");
        ContractUtils.RequiresNotNull(namedCaller, "namedCaller");

        // Instance can be a different client from baseClient. The license check is made against
        // Instance, while the actual work goes to baseClient.
        this.Instance = instance;
        this.NamedCaller = namedCaller;
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private static void ClassInvariant()
    {
      Contract.Invariant(
        Licensing != null);
    }

    /// <summary>
    /// The client instance whose license is checked.
    /// </summary>
    [NotNull]
    public IEasyDAClient Instance { get; private set; }

    /// <summary>
    /// The named caller.
    /// </summary>
    [NotNull]
    public INamedCaller NamedCaller { get; private set; }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public override DAVtqResult[] ReadMultipleItems(DAReadItemArguments[] argumentsArray)
    {
        // The check runs on every call, before the base client is touched. For example, with three
        // arguments and a failing check, three DAVtqResults come back. Each keeps its own
        // argument's State, so the caller can still match results to requests, and all share the
        // same exception and ErrorCode.
        Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
        if (exception != null)
            return argumentsArray.Select(
                (arguments) => new DAVtqResult(arguments.State, exception, ErrorCode)).ToArray();

        return base.ReadMultipleItems(argumentsArray);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public override ValueResult[] ReadMultipleItemValues(DAReadItemArguments[] argumentsArray)
    {
        Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
        // Same pattern as ReadMultipleItems, but with ValueResult: one failed result per argument
        // and no call to the base client.
        if (exception != null)
            return argumentsArray.Select(
                (arguments) => new ValueResult(arguments.State, exception, ErrorCode)).ToArray();

        return base.ReadMultipleItemValues(argumentsArray);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public override ValueResult[] GetMultiplePropertyValues(DAPropertyArguments[] argumentsArray)
    {
        Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
        if (exception != null)
            return argumentsArray.Select(
                (arguments) => new ValueResult(arguments.State, exception, ErrorCode)).ToArray();

        return base.GetMultiplePropertyValues(argumentsArray);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public override OperationResult[] WriteMultipleItems(DAItemVtqArguments[] argumentsArray)
    {
        Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
        // Writes are refused the same way, so no value is passed to the base client when the check
        // fails.
        if (exception != null)
            return argumentsArray.Select(
                (arguments) => new OperationResult(arguments.State, exception, ErrorCode)).ToArray();

        return base.WriteMultipleItems(argumentsArray);
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
    public override OperationResult[] WriteMultipleItemValues(DAItemValueArguments[] argumentsArray)
    {
        Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
        if (exception != null)
            return argumentsArray.Select(
                (arguments) => new OperationResult(arguments.State, exception, ErrorCode)).ToArray();

        return base.WriteMultipleItemValues(argumentsArray);
    }

    public override ServerElementCollection BrowseServers(string location, OpcTechnologies technologies)
    {
        // Browse methods have no per-item result array to hold a failure. So a failed check is
        // thrown as an OpcException that wraps the license exception and carries ErrorCode.
        Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
        if (exception != null)
            throw OpcException.Create(ErrorCode, exception);

        return base.BrowseServers(location, technologies);
    }

    public override DANodeElementCollection BrowseNodes(
        ServerDescriptor serverDescriptor, DANodeDescriptor parentNodeDescriptor,
        DABrowseParameters browseParameters)
    {
        Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
        if (exception != null)
            throw OpcException.Create(ErrorCode, exception);

        return base.BrowseNodes(serverDescriptor, parentNodeDescriptor, browseParameters);
    }

    public override string[] BrowseAccessPaths(ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
        if (exception != null)
            throw OpcException.Create(ErrorCode, exception);

        return base.BrowseAccessPaths(serverDescriptor, nodeDescriptor);
    }

    public override DAPropertyElementCollection BrowseProperties(
        ServerDescriptor serverDescriptor, DANodeDescriptor nodeDescriptor)
    {
        Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
        if (exception != null)
            throw OpcException.Create(ErrorCode, exception);

        return base.BrowseProperties(serverDescriptor, nodeDescriptor);
    }

    protected override object GetService(Type serviceType)
    {
        // Answering ILicensed with this object lets code that only holds the composed client find
        // the licensing layer through service lookup. Every other service type is left to the base
        // class.
        if (serviceType == typeof(ILicensed))
        {
            return this;
        }

        return base.GetService(serviceType);
    }

    protected override EasyDAItemChangedEventArgs Undelegate(EasyDAItemChangedEventArgs eventArgs)
    {
        // Order matters here. Base Undelegate first unwraps the DelegationRecord to restore the
        // caller's own State. Only then is the license checked, so InvalidateEventArgs receives
        // arguments already in the caller's form.
        eventArgs = base.Undelegate(eventArgs);

        Exception exception = Licensing.CheckLicenseValidity(this.Instance, this.NamedCaller.CallerName);
        if (exception != null)
            eventArgs = InvalidateEventArgs(eventArgs, exception);

        return eventArgs;
    }

    [ContractInvariantMethod]
    [UsedImplicitly]
    private void ObjectInvariant()
    {
        // Both are set once in the constructor after null checks, and their setters are private.
        Contract.Invariant(this.Instance != null);
        Contract.Invariant(this.NamedCaller != null);
    }
}

}
