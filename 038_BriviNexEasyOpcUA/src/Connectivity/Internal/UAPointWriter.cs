/*
 * Writes OPC-UA attribute points for the generic point-connectivity framework. A writer is tied to
 * one UAConnectivity and obtains that connectivity's licensed client in its constructor, which
 * keeps the non-null invariant on both properties. The untyped IPointWriter.Write rejects anything
 * but a UAAttributePoint and otherwise passes the call to the CumulativePointActor base. The typed
 * Write and ProcessResult only check their arguments for null.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using JetBrains.Annotations;

#region Used Namespaces

using BriviNex.BaseLib.Collections.Generic;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Connectivity.Point;
using BriviNex.BaseLib.Licensing;
using BriviNex.BaseLib.OperationModel;
using BriviNex.BaseLib.Testing;

using BriviNex.EasyOpc.UA.OperationModel;

#endregion

namespace BriviNex.EasyOpc.UA.Connectivity.Internal
{
    /// <summary>
    /// Generic OPC-UA point writer.
    /// </summary>
    [InheritTesters(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal
class UAPointWriter : CumulativePointActor, IPointWriter
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UAPointWriter"/> class.
    /// </summary>
    /// <param name="connectivity">OPC-UA connectivity.</param>
    public UAPointWriter([NotNull] UAConnectivity connectivity)
    {
#pragma warning disable 618,612
        // Must come before the dereference on the following lines.
        ContractUtils.RequiresNotNull(connectivity, "connectivity");
#pragma warning restore 618,612
        Connectivity = connectivity;
        // Assigned only here; the writer keeps this client for as long as it exists.
        Client = connectivity.GetLicensedClient();
    }

    /// <summary>
    /// Gets the OPC-UA connectivity information.
    /// </summary>
    [NotNull]
    public UAConnectivity Connectivity { get; private set; }

    /// <summary>
    /// Performs the writing.
    /// </summary>
    /// <param name="attributePoint">OPC-UA attribute point.</param>
    /// <param name="attributePointWriteParameters">OPC-UA attribute point write parameters.</param>
    /// <param name="attributePointWriteArguments">OPC-UA attribute point write arguments.</param>
    [BriviNex.BaseLib.Annotations.Throws(typeof(LicensingException))]
    public
void Write(
    [NotNull] UAAttributePoint attributePoint,
    [NotNull] UAAttributePointWriteParameters attributePointWriteParameters,
    [NotNull] UAAttributePointWriteArguments attributePointWriteArguments)
{
#pragma warning disable 618,612
    // Checked in order, so the reported parameter name is the first null one: attributePoint, then
    // the parameters, then the arguments.
    ContractUtils.RequiresNotNull(attributePoint, nameof(attributePoint));
    ContractUtils.RequiresNotNull(attributePointWriteParameters, nameof(attributePointWriteParameters));
    ContractUtils.RequiresNotNull(attributePointWriteArguments, nameof(attributePointWriteArguments));
#pragma warning restore 618,612
}
    /// <summary>
    /// Performs the writing.
    /// </summary>
    /// <param name="point">Point.</param>
    /// <param name="parameters">Point-specific parameters.</param>
    /// <param name="arguments">Point- and action-specific arguments.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [BriviNex.BaseLib.Annotations.Throws(typeof(LicensingException))]
    void IPointWriter.Write(object point, object parameters, object arguments)
    {
        // Parameters and arguments are not type-checked here. A point of any other type, such as a
        // plain string, raises NotSupportedException naming that type.
        if (!(point is UAAttributePoint))
            throw (new NotSupportedException(String.Format(CultureInfo.CurrentCulture, "The OPC-UA point writer does not support writing to a point of type \"{0}\".", point.GetType())));

        // The three objects reach the base class unchanged.
        base.Act(point, parameters, arguments);
    }

    /// <summary>
    /// Client.
    /// </summary>
    [NotNull]
    private IEasyUAClient Client { [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure] get; set; }

    /// <summary>
    /// Static, so it uses no instance state; it requires a non-null write result.
    /// </summary>
    private
static void ProcessResult([NotNull] BriviNex.EasyOpc.UA.OperationModel.UAWriteResult writeResult)
{
#pragma warning disable 618,612
    ContractUtils.RequiresNotNull(writeResult, "writeResult");
#pragma warning restore 618,612
}

    /// <summary>
    /// These invariants are checked by Code Contracts as public members return, which is why the
    /// constructor assigns both properties.
    /// </summary>
    [ContractInvariantMethod, UsedImplicitly]
    private
void ObjectInvariant()
{
Contract.Invariant(this.Client != null);
Contract.Invariant(this.Connectivity != null);
}
}
}
