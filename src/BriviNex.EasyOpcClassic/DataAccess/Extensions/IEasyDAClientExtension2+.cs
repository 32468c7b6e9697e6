using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.OperationModel;

// ReSharper disable CheckNamespace
namespace BriviNex.EasyOpc.DataAccess.Extensions
// ReSharper restore CheckNamespace
{

/// <summary>
/// <c>IEasyDAClient</c> interface extensions for reading property values.
/// </summary>
public static partial class IEasyDAClientExtension2
{
    // ------------------ High EU

    /// <summary>
    ///   Gets value of the High EU property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="machineName">
    ///   Name of the computer (either a UNC name or a DNS name) where the OPC server is located.
    /// </param>
    /// <param name="serverClass">
    ///   <see cref="ServerDescriptor.ServerClass"/> property value for identifying the OPC server.
    /// </param>
    /// <param name="itemId">
    ///   Address of the item within the server.  Also known as Item ID, Node ID, Item Address, Tag Address,
    ///   Item String.
    /// </param>
    /// <returns>
    ///   Double that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double GetHighEUPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull, BriviNex.BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        // Only null is rejected here. An empty machine name, server class or item ID gets past
        // these checks and is handed on as given.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // The null checks above run before the ServerDescriptor is built. A null argument is
        // therefore reported under the caller's own parameter name, not through whatever the
        // ServerDescriptor constructor does with it.
        return client.GetHighEUPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
    }

    // ------------------ High High Limit

    /// <overloads>
    ///   <summary>
    ///     Gets value of the high high limit property on the specified node
    ///     in an OPC DA server.
    ///   </summary>
    /// </overloads>
    /// <summary>
    ///   Gets value of the High High Limit property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="serverDescriptor">
    ///   Descriptor of the server.
    /// </param>
    /// <param name="nodeDescriptor">
    ///   Descriptor of the node.
    /// </param>
    /// <returns>
    ///   Double that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double GetHighHighLimitPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // The checks run in parameter order, so when several arguments are null the exception
        // names the first one: client, then serverDescriptor, then nodeDescriptor.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // The property ID is the only thing that tells the double getters apart. Passing HighLimit
        // here instead of HighHighLimit would still compile and would quietly return the other
        // limit, so keep each getter paired with the ID its name states.
        return client.GetPropertyValueDouble(serverDescriptor, nodeDescriptor, DAPropertyIds.HighHighLimit);
    }

    /// <summary>
    ///   Gets value of the High High Limit property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="machineName">
    ///   Name of the computer (either a UNC name or a DNS name) where the OPC server is located.
    /// </param>
    /// <param name="serverClass">
    ///   <see cref="ServerDescriptor.ServerClass"/> property value for identifying the OPC server.
    /// </param>
    /// <param name="itemId">
    ///   Address of the item within the server.  Also known as Item ID, Node ID, Item Address, Tag Address,
    ///   Item String.
    /// </param>
    /// <returns>
    ///   Double that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double GetHighHighLimitPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull, BriviNex.BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        // client is checked before the strings, matching the descriptor-based overload, so a null
        // client is reported the same way whichever form is called.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // Nothing here catches exceptions. An OpcException raised during the read, as listed in
        // the Throws attribute, reaches the caller unchanged.
        return client.GetHighHighLimitPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
    }


    // ------------------ High IR

    /// <overloads>
    ///   <summary>
    ///     Gets value of the High IR property on the specified node
    ///     in an OPC DA server.
    ///   </summary>
    /// </overloads>
    /// <summary>
    ///   Gets value of the High IR property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="serverDescriptor">
    ///   Descriptor of the server.
    /// </param>
    /// <param name="nodeDescriptor">
    ///   Descriptor of the node.
    /// </param>
    /// <returns>
    ///   Double that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double GetHighIRPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // Argument validation comes first, so an ArgumentNullException is raised before any
        // OpcException can come from the read.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // High IR is read as a double, the same type as High EU. Whether the instrument range or
        // the engineering-unit range is returned depends only on the ID passed here.
        return client.GetPropertyValueDouble(serverDescriptor, nodeDescriptor, DAPropertyIds.HighIR);
    }

    /// <summary>
    ///   Gets value of the High IR property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="machineName">
    ///   Name of the computer (either a UNC name or a DNS name) where the OPC server is located.
    /// </param>
    /// <param name="serverClass">
    ///   <see cref="ServerDescriptor.ServerClass"/> property value for identifying the OPC server.
    /// </param>
    /// <param name="itemId">
    ///   Address of the item within the server.  Also known as Item ID, Node ID, Item Address, Tag Address,
    ///   Item String.
    /// </param>
    /// <returns>
    ///   Double that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double GetHighIRPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull, BriviNex.BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // machineName and serverClass are combined into a fresh ServerDescriptor on every call, so
        // each call identifies the server only by these two strings.
        return client.GetHighIRPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
    }

    // ------------------ High Limit

    /// <overloads>
    ///   <summary>
    ///     Gets value of the high limit property on the specified node
    ///     in an OPC DA server.
    ///   </summary>
    /// </overloads>
    /// <summary>
    ///   Gets value of the High Limit property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="serverDescriptor">
    ///   Descriptor of the server.
    /// </param>
    /// <param name="nodeDescriptor">
    ///   Descriptor of the node.
    /// </param>
    /// <returns>
    ///   Double that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double GetHighLimitPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // The validation is repeated in every getter rather than shared, so a new property getter
        // needs the same three checks.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // High Limit and High High Limit share a type and a call shape, so only the DAPropertyIds
        // member keeps them from returning each other's value.
        return client.GetPropertyValueDouble(serverDescriptor, nodeDescriptor, DAPropertyIds.HighLimit);
    }

    /// <summary>
    ///   Gets value of the High Limit property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="machineName">
    ///   Name of the computer (either a UNC name or a DNS name) where the OPC server is located.
    /// </param>
    /// <param name="serverClass">
    ///   <see cref="ServerDescriptor.ServerClass"/> property value for identifying the OPC server.
    /// </param>
    /// <param name="itemId">
    ///   Address of the item within the server.  Also known as Item ID, Node ID, Item Address, Tag Address,
    ///   Item String.
    /// </param>
    /// <returns>
    ///   Double that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double GetHighLimitPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull, BriviNex.BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // This form only repackages its arguments. Any change to how High Limit is read belongs in
        // the descriptor-based overload, which this one forwards to along with the other
        // machine-name forms.
        return client.GetHighLimitPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
    }

    // ------------------ Limit Exceeded

    /// <overloads>
    ///   <summary>
    ///     Gets value of the Limit Exceeded property on the specified node
    ///     in an OPC DA server.
    ///   </summary>
    /// </overloads>
    /// <summary>
    ///   Gets value of the Limit Exceeded property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="serverDescriptor">
    ///   Descriptor of the server.
    /// </param>
    /// <param name="nodeDescriptor">
    ///   Descriptor of the node.
    /// </param>
    /// <returns>
    ///   String that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [JetBrains.Annotations.NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static string GetLimitExceededPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // The checks come before the string read; a null nodeDescriptor never reaches
        // GetPropertyValueString.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // Limit Exceeded is read as a string, not as a number or a flag, so callers get the
        // server's text and must interpret it themselves. The result is returned unchanged. The
        // [NotNull] promise on this method therefore holds only as far as GetPropertyValueString
        // never yields null, since nothing here substitutes a value.
        return client.GetPropertyValueString(serverDescriptor, nodeDescriptor, DAPropertyIds.LimitExceeded);
    }

    /// <summary>
    ///   Gets value of the Limit Exceeded property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="machineName">
    ///   Name of the computer (either a UNC name or a DNS name) where the OPC server is located.
    /// </param>
    /// <param name="serverClass">
    ///   <see cref="ServerDescriptor.ServerClass"/> property value for identifying the OPC server.
    /// </param>
    /// <param name="itemId">
    ///   Address of the item within the server.  Also known as Item ID, Node ID, Item Address, Tag Address,
    ///   Item String.
    /// </param>
    /// <returns>
    ///   String that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [JetBrains.Annotations.NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static string GetLimitExceededPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull, BriviNex.BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // The string result of the descriptor form is returned unchanged, so callers of this
        // overload get the same Limit Exceeded text.
        return client.GetLimitExceededPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
    }

    // ------------------ Low EU

    /// <overloads>
    ///   <summary>
    ///     Gets value of the Low EU property on the specified node
    ///     in an OPC DA server.
    ///   </summary>
    /// </overloads>
    /// <summary>
    ///   Gets value of the Low EU property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="serverDescriptor">
    ///   Descriptor of the server.
    /// </param>
    /// <param name="nodeDescriptor">
    ///   Descriptor of the node.
    /// </param>
    /// <returns>
    ///   Double that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double GetLowEUPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // The same null checks as every other descriptor-based getter; only the property ID and
        // the read type differ.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // Low EU is read as a double like the other range bounds. The method returns whatever the
        // server reports and does not compare it with High EU, so a low bound above the high bound
        // reaches callers as is.
        return client.GetPropertyValueDouble(serverDescriptor, nodeDescriptor, DAPropertyIds.LowEU);
    }

    /// <summary>
    ///   Gets value of the Low EU property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="machineName">
    ///   Name of the computer (either a UNC name or a DNS name) where the OPC server is located.
    /// </param>
    /// <param name="serverClass">
    ///   <see cref="ServerDescriptor.ServerClass"/> property value for identifying the OPC server.
    /// </param>
    /// <param name="itemId">
    ///   Address of the item within the server.  Also known as Item ID, Node ID, Item Address, Tag Address,
    ///   Item String.
    /// </param>
    /// <returns>
    ///   Double that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double GetLowEUPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull, BriviNex.BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // As with the other machine-name forms, only null is tested before forwarding; an empty
        // itemId is not distinguished from a real one here.
        return client.GetLowEUPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
    }

    // ------------------ Low IR

    /// <overloads>
    ///   <summary>
    ///     Gets value of the Low IR property on the specified node
    ///     in an OPC DA server.
    ///   </summary>
    /// </overloads>
    /// <summary>
    ///   Gets value of the Low IR property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="serverDescriptor">
    ///   Descriptor of the server.
    /// </param>
    /// <param name="nodeDescriptor">
    ///   Descriptor of the node.
    /// </param>
    /// <returns>
    ///   Double that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double GetLowIRPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // A null serverDescriptor is reported before the node is considered, following parameter
        // order.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // Low IR pairs with High IR. Both use the double read, so a swapped ID would return the
        // opposite bound without any error.
        return client.GetPropertyValueDouble(serverDescriptor, nodeDescriptor, DAPropertyIds.LowIR);
    }

    /// <summary>
    ///   Gets value of the Low IR property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="machineName">
    ///   Name of the computer (either a UNC name or a DNS name) where the OPC server is located.
    /// </param>
    /// <param name="serverClass">
    ///   <see cref="ServerDescriptor.ServerClass"/> property value for identifying the OPC server.
    /// </param>
    /// <param name="itemId">
    ///   Address of the item within the server.  Also known as Item ID, Node ID, Item Address, Tag Address,
    ///   Item String.
    /// </param>
    /// <returns>
    ///   Double that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double GetLowIRPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull, BriviNex.BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // A null check on each string comes first, so a null machineName fails with
        // ArgumentNullException before any server descriptor is created.
        return client.GetLowIRPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
    }

    // ------------------ Low Limit

    /// <overloads>
    ///   <summary>
    ///     Gets value of the low limit property on the specified node
    ///     in an OPC DA server.
    ///   </summary>
    /// </overloads>
    /// <summary>
    ///   Gets value of the Low Limit property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="serverDescriptor">
    ///   Descriptor of the server.
    /// </param>
    /// <param name="nodeDescriptor">
    ///   Descriptor of the node.
    /// </param>
    /// <returns>
    ///   Double that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double GetLowLimitPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // These checks cover only the arguments; the property ID is a fixed member and needs no
        // check.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // Low Limit uses the same double read as Low Low Limit. A swapped ID here would not be
        // caught by the compiler, and the value returned would still look like a plausible limit.
        return client.GetPropertyValueDouble(serverDescriptor, nodeDescriptor, DAPropertyIds.LowLimit);
    }

    /// <summary>
    ///   Gets value of the Low Limit property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="machineName">
    ///   Name of the computer (either a UNC name or a DNS name) where the OPC server is located.
    /// </param>
    /// <param name="serverClass">
    ///   <see cref="ServerDescriptor.ServerClass"/> property value for identifying the OPC server.
    /// </param>
    /// <param name="itemId">
    ///   Address of the item within the server.  Also known as Item ID, Node ID, Item Address, Tag Address,
    ///   Item String.
    /// </param>
    /// <returns>
    ///   Double that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double GetLowLimitPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull, BriviNex.BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // The only work done here is validation and repackaging; the property ID and the value
        // type are decided by the overload this call forwards to.
        return client.GetLowLimitPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
    }

    // ------------------ Low Low Limit

    /// <overloads>
    ///   <summary>
    ///     Gets value of the low low limit property on the specified node
    ///     in an OPC DA server.
    ///   </summary>
    /// </overloads>
    /// <summary>
    ///   Gets value of the Low Low Limit property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="serverDescriptor">
    ///   Descriptor of the server.
    /// </param>
    /// <param name="nodeDescriptor">
    ///   Descriptor of the node.
    /// </param>
    /// <returns>
    ///   Double that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double GetLowLowLimitPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // Validation and the read are the whole method; nothing is cached between calls.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // Low Low Limit is paired with its own ID. A read of the wrong limit would go unnoticed at
        // the type level, because every limit comes back as a double.
        return client.GetPropertyValueDouble(serverDescriptor, nodeDescriptor, DAPropertyIds.LowLowLimit);
    }

    /// <summary>
    ///   Gets value of the Low Low Limit property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="machineName">
    ///   Name of the computer (either a UNC name or a DNS name) where the OPC server is located.
    /// </param>
    /// <param name="serverClass">
    ///   <see cref="ServerDescriptor.ServerClass"/> property value for identifying the OPC server.
    /// </param>
    /// <param name="itemId">
    ///   Address of the item within the server.  Also known as Item ID, Node ID, Item Address, Tag Address,
    ///   Item String.
    /// </param>
    /// <returns>
    ///   Double that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static double GetLowLowLimitPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull, BriviNex.BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // The argument checks mirror the descriptor-based Low Low Limit getter, so both forms
        // reject the same null inputs the same way.
        return client.GetLowLowLimitPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
    }

    // ------------------ Open Label

    /// <overloads>
    ///   <summary>
    ///     Gets value of the open label property on the specified node
    ///     in an OPC DA server.
    ///   </summary>
    /// </overloads>
    /// <summary>
    ///   Gets value of the Open Label property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="serverDescriptor">
    ///   Descriptor of the server.
    /// </param>
    /// <param name="nodeDescriptor">
    ///   Descriptor of the node.
    /// </param>
    /// <returns>
    ///   String that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [JetBrains.Annotations.NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static string GetOpenLabelPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // Each argument is checked separately, so the exception names the exact parameter that was
        // null.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // Open Label is read as a string and returned as is. No trimming, defaulting or null
        // replacement happens here, so the [NotNull] promise on this method rests entirely on the
        // string read.
        return client.GetPropertyValueString(serverDescriptor, nodeDescriptor, DAPropertyIds.OpenLabel);
    }

    /// <summary>
    ///   Gets value of the Open Label property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="machineName">
    ///   Name of the computer (either a UNC name or a DNS name) where the OPC server is located.
    /// </param>
    /// <param name="serverClass">
    ///   <see cref="ServerDescriptor.ServerClass"/> property value for identifying the OPC server.
    /// </param>
    /// <param name="itemId">
    ///   Address of the item within the server.  Also known as Item ID, Node ID, Item Address, Tag Address,
    ///   Item String.
    /// </param>
    /// <returns>
    ///   String that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [JetBrains.Annotations.NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static string GetOpenLabelPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull, BriviNex.BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // The Open Label string is passed back untouched, so the [NotNull] promise of this form is
        // the same as that of the descriptor-based form.
        return client.GetOpenLabelPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
    }

    // ------------------ Primary Alarm Area

    /// <overloads>
    ///   <summary>
    ///     Gets value of the primary alarm area property on the specified node
    ///     in an OPC DA server.
    ///   </summary>
    /// </overloads>
    /// <summary>
    ///   Gets value of the Primary Alarm Area property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="serverDescriptor">
    ///   Descriptor of the server.
    /// </param>
    /// <param name="nodeDescriptor">
    ///   Descriptor of the node.
    /// </param>
    /// <returns>
    ///   String that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [JetBrains.Annotations.NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static string GetPrimaryAlarmAreaPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // Checks precede the read so that a null argument fails locally rather than after
        // contacting the server.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // Primary Alarm Area is returned exactly as GetPropertyValueString delivers it. Any
        // normalising of the area text, such as case or whitespace, is left to callers.
        return client.GetPropertyValueString(serverDescriptor, nodeDescriptor, DAPropertyIds.PrimaryAlarmArea);
    }

    /// <summary>
    ///   Gets value of the Primary Alarm Area property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="machineName">
    ///   Name of the computer (either a UNC name or a DNS name) where the OPC server is located.
    /// </param>
    /// <param name="serverClass">
    ///   <see cref="ServerDescriptor.ServerClass"/> property value for identifying the OPC server.
    /// </param>
    /// <param name="itemId">
    ///   Address of the item within the server.  Also known as Item ID, Node ID, Item Address, Tag Address,
    ///   Item String.
    /// </param>
    /// <returns>
    ///   String that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [JetBrains.Annotations.NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static string GetPrimaryAlarmAreaPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull, BriviNex.BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // This form forwards to the Primary Alarm Area getter with a ServerDescriptor built from
        // its strings, so both forms return the same text for the same item.
        return client.GetPrimaryAlarmAreaPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
    }


    // ------------------ Quality

    /// <overloads>
    ///   <summary>
    ///     Gets value of the quality property on the specified node
    ///     in an OPC DA server.
    ///   </summary>
    /// </overloads>
    /// <summary>
    ///   Gets value of the Quality property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="serverDescriptor">
    ///   Descriptor of the server.
    /// </param>
    /// <param name="nodeDescriptor">
    ///   Descriptor of the node.
    /// </param>
    /// <returns>
    ///   <see cref="DAQuality">DAQuality</see> value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [JetBrains.Annotations.NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DAQuality GetQualityPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // Quality is the only getter here whose result is converted rather than passed on as read.
        // All three arguments are checked before that conversion or any request for the property
        // runs.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // The property is fetched as a signed 16-bit value, and the ushort cast keeps its 16 bits
        // but reads them as unsigned, so DAQuality is built from a value in 0 to 65535. In the
        // default unchecked context, -16 (bits 0xFFF0) becomes 65520 while 192 stays 192. Without
        // the cast, the conversion would be handed -16 for that value, and every value with the
        // top bit set would arrive negative.
        return (DAQuality)(ushort)client.GetPropertyValueInt16(serverDescriptor, nodeDescriptor, DAPropertyIds.Quality);
    }

    /// <summary>
    ///   Gets value of the Quality property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="machineName">
    ///   Name of the computer (either a UNC name or a DNS name) where the OPC server is located.
    /// </param>
    /// <param name="serverClass">
    ///   <see cref="ServerDescriptor.ServerClass"/> property value for identifying the OPC server.
    /// </param>
    /// <param name="itemId">
    ///   Address of the item within the server.  Also known as Item ID, Node ID, Item Address, Tag Address,
    ///   Item String.
    /// </param>
    /// <returns>
    ///   <see cref="DAQuality">DAQuality</see> value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [JetBrains.Annotations.NotNull]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static DAQuality GetQualityPropertyValue([NotNull] this IEasyDAClient client,
        [NotNull, BriviNex.BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        // All four arguments are checked before forwarding, so a null argument never reaches the
        // Quality read or the ushort conversion.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // This form builds a ServerDescriptor from machineName and serverClass and passes itemId
        // along with it. It does not repeat the Int16 read or the ushort reinterpretation, so that
        // conversion exists in a single place for both ways of naming an item.
        return client.GetQualityPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
    }

    // ------------------ Scan Rate

    /// <overloads>
    ///   <summary>
    ///     Gets value of the scan rate property on the specified node
    ///     in an OPC DA server.
    ///   </summary>
    /// </overloads>
    /// <summary>
    ///   Gets value of the Scan Rate property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="serverDescriptor">
    ///   Descriptor of the server.
    /// </param>
    /// <param name="nodeDescriptor">
    ///   Descriptor of the node.
    /// </param>
    /// <returns>
    ///   Float that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static float GetScanRatePropertyValue([NotNull] this IEasyDAClient client,
        [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
    {
        // A null argument fails here, before any request for the scan rate is made.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
        Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

        // Scan Rate is read as Single to match this method's float return type, while the range
        // and limit getters read Double. Keep the getter and the declared return type in step;
        // changing one without the other either fails to compile or loses precision silently.
        return client.GetPropertyValueSingle(serverDescriptor, nodeDescriptor, DAPropertyIds.ScanRate);
    }

    /// <summary>
    ///   Gets value of the scan rate property on the specified node
    ///   in an OPC DA server.
    /// </summary>
    /// <param name="client">
    ///   EasyOpc DA client object.
    /// </param>
    /// <param name="machineName">
    ///   Name of the computer (either a UNC name or a DNS name) where the OPC server is located.
    /// </param>
    /// <param name="serverClass">
    ///   <see cref="ServerDescriptor.ServerClass"/> property value for identifying the OPC server.
    /// </param>
    /// <param name="itemId">
    ///   Address of the item within the server.  Also known as Item ID, Node ID, Item Address, Tag Address,
    ///   Item String.
    /// </param>
    /// <returns>
    ///   Float that represents the value.
    /// </returns>
    [JetBrains.Annotations.MustUseReturnValue]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Code review OK - XYZ - 27-Sep-2006")]
    [Throws(typeof(System.ArgumentNullException))]
    [Throws(typeof(OpcException))]
    public static float GetScanRatePropertyValue([NotNull] this IEasyDAClient client,
        [NotNull, BriviNex.BaseLib.Annotations.ValueDomain(typeof(BaseLib.ValueDomains.UncOrDnsComputerNameValueDomain))] string machineName,
        [NotNull] string serverClass, [NotNull] string itemId)
    {
        // The checks are identical to the other machine-name forms: each rejects null only, in
        // parameter order, before the ServerDescriptor is built.
        Always.RequiresNotNull(client, nameof(client));
        Always.RequiresNotNull(machineName, nameof(machineName));
        Always.RequiresNotNull(serverClass, nameof(serverClass));
        Always.RequiresNotNull(itemId, nameof(itemId));

        // This overload declares float as well, so it stays in step with the descriptor-based Scan
        // Rate getter it forwards to; the two should change together.
        return client.GetScanRatePropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
    }
}

}
