/*
 * Reads OPC-UA attribute points on behalf of the generic point-connectivity framework. Each reader
 * is bound to one UAConnectivity and takes that connectivity's licensed client when it is built,
 * so both properties are set before any other call, as the invariant requires. The untyped
 * IPointReader.Read accepts only a UAAttributePoint and passes the call on to the
 * CumulativePointActor base. The strongly typed Read and the ProcessResult overloads check their
 * arguments for null.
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
    /// Generic OPC-UA point reader.
    /// </summary>
    [InheritTesters(false)]
    [SuppressMessage("ReSharper", "AutoPropertyCanBeMadeGetOnly.Local")]
    internal
class UAPointReader : CumulativePointActor, IPointReader
{
    /// <summary>
    /// Initializes a new instance of the <see cref="UAPointReader"/> class.
    /// </summary>
    /// <param name="connectivity">OPC-UA connectivity.</param>
    public UAPointReader([NotNull] UAConnectivity connectivity)
    {
#pragma warning disable 618,612
        // Checked first because the next lines dereference connectivity.
        ContractUtils.RequiresNotNull(connectivity, "connectivity");
#pragma warning restore 618,612
        Connectivity = connectivity;
        // The client is fetched once here and kept for the reader's whole life; no other member of
        // this class assigns it.
        Client = connectivity.GetLicensedClient();
    }

    /// <summary>
    /// Gets the OPC-UA connectivity information.
    /// </summary>
    [NotNull]
    public UAConnectivity Connectivity { get; private set; }

    /// <summary>
    /// Performs the reading.
    /// </summary>
    /// <param name="attributePoint">OPC-UA attribute point.</param>
    /// <param name="attributePointReadParameters">OPC-UA attribute point read parameters.</param>
    /// <param name="attributePointReadArguments">OPC-UA attribute point read arguments.</param>
    [BriviNex.BaseLib.Annotations.Throws(typeof(LicensingException))]
    public
void Read(
    [NotNull] UAAttributePoint attributePoint,
    [NotNull] UAAttributePointReadParameters attributePointReadParameters,
    [NotNull] UAAttributePointReadArguments attributePointReadArguments)
{
#pragma warning disable 618,612
    // The arguments are checked in turn, so when several are null the exception names the first of
    // them, attributePoint before the parameters and the arguments.
    ContractUtils.RequiresNotNull(attributePoint, nameof(attributePoint));
    ContractUtils.RequiresNotNull(attributePointReadParameters, nameof(attributePointReadParameters));
    ContractUtils.RequiresNotNull(attributePointReadArguments, nameof(attributePointReadArguments));
#pragma warning restore 618,612
}
    /// <summary>
    /// Performs the reading.
    /// </summary>
    /// <param name="point">Point.</param>
    /// <param name="parameters">Point-specific parameters.</param>
    /// <param name="arguments">Point- and action-specific arguments.</param>
    [SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods")]
    [BriviNex.BaseLib.Annotations.Throws(typeof(LicensingException))]
    void IPointReader.Read(object point, object parameters, object arguments)
    {
        // Only the point's type is tested; parameters and arguments go through unchecked. For
        // example, passing a UAAttributePointReadParameters object as the point raises
        // NotSupportedException, and the message names that type.
        if (!(point is UAAttributePoint))
            throw (new NotSupportedException(String.Format(CultureInfo.CurrentCulture, "The OPC-UA point reader does not support reading from a point of type \"{0}\".", point.GetType())));

        // The base class receives the original untyped objects, not casts of them.
        base.Act(point, parameters, arguments);
    }

    /// <summary>
    /// Client.
    /// </summary>
    [NotNull]
    private IEasyUAClient Client { [System.Diagnostics.Contracts.Pure, JetBrains.Annotations.Pure] get; set; }

    /// <summary>
    /// Two static overloads, one for a plain ValueResult and one for a UAAttributeDataResult; each
    /// requires a non-null result.
    /// </summary>
    private
static void ProcessResult([NotNull] BriviNex.BaseLib.OperationModel.ValueResult valueResult)
{
#pragma warning disable 618,612
    ContractUtils.RequiresNotNull(valueResult, "valueResult");
#pragma warning restore 618,612
}

    private
static void ProcessResult([NotNull] BriviNex.EasyOpc.UA.OperationModel.UAAttributeDataResult attributeDataResult)
{
#pragma warning disable 618,612
    ContractUtils.RequiresNotNull(attributeDataResult, "attributeDataResult");
#pragma warning restore 618,612
}

    /// <summary>
    /// Code Contracts checks these invariants when public members return, so the constructor must
    /// set Connectivity and Client before it exits.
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
