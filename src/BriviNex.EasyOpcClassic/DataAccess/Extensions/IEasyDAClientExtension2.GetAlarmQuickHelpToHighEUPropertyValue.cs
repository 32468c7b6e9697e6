using System;

using JetBrains.Annotations;

using BriviNex.BaseLib.Annotations;
using BriviNex.BaseLib.ComInterop;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.ValueDomains;
using BriviNex.EasyOpc.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Extensions;

/// <summary>
/// Provides extension methods for <see cref="IEasyDAClient"/>.
/// </summary>
public static partial class IEasyDAClientExtension2
{
  #region GetAlarmQuickHelpPropertyValue

  /// <overloads>
  /// <summary>
  /// Reads the value of the <c>AlarmQuickHelp</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>AlarmQuickHelp</c> property, see the OPC DA Specification.
  /// </remarks>
  /// </overloads>
  /// <summary>
  /// Reads the value of the <c>AlarmQuickHelp</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="serverDescriptor">
  /// The <see cref="ServerDescriptor"/> value that identifies the server.
  /// </param>
  /// <param name="nodeDescriptor">
  /// The <see cref="DANodeDescriptor"/> value that identifies the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>AlarmQuickHelp</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>AlarmQuickHelp</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static string GetAlarmQuickHelpPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
  {
    // All three checks run before anything is sent to the server. A null argument therefore fails
    // fast with ArgumentNullException and never with OpcException.
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

    // Each descriptor overload in this region only validates its arguments and selects the
    // property ID. The shared string reader does the actual read, so all string-valued properties
    // follow the same conversion and error rules.
    return GetPropertyValueString(client, serverDescriptor, nodeDescriptor, DAPropertyIds.AlarmQuickHelp);
  }

  /// <summary>
  /// Reads the value of the <c>AlarmQuickHelp</c> property for an item specified by <paramref name="itemId"/>,
  /// on a server specified by <paramref name="machineName"/> and <paramref name="serverClass"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="machineName">
  /// The name of the computer where the server resides.
  /// </param>
  /// <param name="serverClass">
  /// The class of the OPC server.
  /// </param>
  /// <param name="itemId">
  /// The identifier of the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>AlarmQuickHelp</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>AlarmQuickHelp</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static string GetAlarmQuickHelpPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
      [NotNull] string itemId)
  {
    // The machine name is only checked for null here. Its format is described by the value domain
    // attribute and is not validated in this method.
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(machineName, nameof(machineName));
    Always.RequiresNotNull(serverClass, nameof(serverClass));
    Always.RequiresNotNull(itemId, nameof(itemId));

    // The arguments are checked above, before the ServerDescriptor is built. That way a null
    // argument is reported under this method's own parameter name, not from inside the descriptor
    // constructor or a deeper overload. The same order holds in every machine-name overload of
    // this class.
    return client.GetAlarmQuickHelpPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
  }

  #endregion

  #region GetCloseLabelPropertyValue

  /// <overloads>
  /// <summary>
  /// Reads the value of the <c>CloseLabel</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>CloseLabel</c> property, see the OPC DA Specification.
  /// </remarks>
  /// </overloads>
  /// <summary>
  /// Reads the value of the <c>CloseLabel</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="serverDescriptor">
  /// The <see cref="ServerDescriptor"/> value that identifies the server.
  /// </param>
  /// <param name="nodeDescriptor">
  /// The <see cref="DANodeDescriptor"/> value that identifies the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>CloseLabel</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>CloseLabel</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static string GetCloseLabelPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

    return GetPropertyValueString(client, serverDescriptor, nodeDescriptor, DAPropertyIds.CloseLabel);
  }

  /// <summary>
  /// Reads the value of the <c>CloseLabel</c> property for an item specified by <paramref name="itemId"/>,
  /// on a server specified by <paramref name="machineName"/> and <paramref name="serverClass"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="machineName">
  /// The name of the computer where the server resides.
  /// </param>
  /// <param name="serverClass">
  /// The class of the OPC server.
  /// </param>
  /// <param name="itemId">
  /// The identifier of the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>CloseLabel</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>CloseLabel</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static string GetCloseLabelPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
      [NotNull] string itemId)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(machineName, nameof(machineName));
    Always.RequiresNotNull(serverClass, nameof(serverClass));
    Always.RequiresNotNull(itemId, nameof(itemId));

    return client.GetCloseLabelPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
  }

  #endregion

  #region GetChangeRateLimitPropertyValue

  /// <overloads>
  /// <summary>
  /// Reads the value of the <c>ChangeRateLimit</c> property for an item specified by
  /// <paramref name="nodeDescriptor"/>, on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>ChangeRateLimit</c> property, see the OPC DA Specification.
  /// </remarks>
  /// </overloads>
  /// <summary>
  /// Reads the value of the <c>ChangeRateLimit</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="serverDescriptor">
  /// The <see cref="ServerDescriptor"/> value that identifies the server.
  /// </param>
  /// <param name="nodeDescriptor">
  /// The <see cref="DANodeDescriptor"/> value that identifies the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>ChangeRateLimit</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>ChangeRateLimit</c> property, see the OPC DA Specification.
  /// </remarks>
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static double GetChangeRateLimitPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

    // The value is returned as a double, so the method carries no NotNull attribute. The same
    // applies to the other double and int readers in this class.
    return GetPropertyValueDouble(client, serverDescriptor, nodeDescriptor, DAPropertyIds.ChangeRateLimit);
  }

  /// <summary>
  /// Reads the value of the <c>ChangeRateLimit</c> property for an item specified by <paramref name="itemId"/>, on
  /// a server specified by <paramref name="machineName"/> and <paramref name="serverClass"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="machineName">
  /// The name of the computer where the server resides.
  /// </param>
  /// <param name="serverClass">
  /// The class of the OPC server.
  /// </param>
  /// <param name="itemId">
  /// The identifier of the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>ChangeRateLimit</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>ChangeRateLimit</c> property, see the OPC DA Specification.
  /// </remarks>
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static double GetChangeRateLimitPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
      [NotNull] string itemId)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(machineName, nameof(machineName));
    Always.RequiresNotNull(serverClass, nameof(serverClass));
    Always.RequiresNotNull(itemId, nameof(itemId));

    return client.GetChangeRateLimitPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
  }

  #endregion

  #region GetConditionLogicPropertyValue

  /// <overloads>
  /// <summary>
  /// Reads the value of the <c>ConditionLogic</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>ConditionLogic</c> property, see the OPC DA Specification.
  /// </remarks>
  /// </overloads>
  /// <summary>
  /// Reads the value of the <c>ConditionLogic</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="serverDescriptor">
  /// The <see cref="ServerDescriptor"/> value that identifies the server.
  /// </param>
  /// <param name="nodeDescriptor">
  /// The <see cref="DANodeDescriptor"/> value that identifies the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>ConditionLogic</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>ConditionLogic</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static string GetConditionLogicPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

    return GetPropertyValueString(client, serverDescriptor, nodeDescriptor, DAPropertyIds.ConditionLogic);
  }

  /// <summary>
  /// Reads the value of the <c>ConditionLogic</c> property for an item specified by <paramref name="itemId"/>,
  /// on a server specified by <paramref name="machineName"/> and <paramref name="serverClass"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="machineName">
  /// The name of the computer where the server resides.
  /// </param>
  /// <param name="serverClass">
  /// The class of the OPC server.
  /// </param>
  /// <param name="itemId">
  /// The identifier of the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>ConditionLogic</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>ConditionLogic</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static string GetConditionLogicPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
      [NotNull] string itemId)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(machineName, nameof(machineName));
    Always.RequiresNotNull(serverClass, nameof(serverClass));
    Always.RequiresNotNull(itemId, nameof(itemId));

    return client.GetConditionLogicPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
  }

  #endregion

  #region GetConditionStatusPropertyValue

  /// <overloads>
  /// <summary>
  /// Reads the value of the <c>ConditionStatus</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>ConditionStatus</c> property, see the OPC DA Specification.
  /// </remarks>
  /// </overloads>
  /// <summary>
  /// Reads the value of the <c>ConditionStatus</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="serverDescriptor">
  /// The <see cref="ServerDescriptor"/> value that identifies the server.
  /// </param>
  /// <param name="nodeDescriptor">
  /// The <see cref="DANodeDescriptor"/> value that identifies the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>ConditionStatus</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>ConditionStatus</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static string GetConditionStatusPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

    return GetPropertyValueString(client, serverDescriptor, nodeDescriptor, DAPropertyIds.ConditionStatus);
  }

  /// <summary>
  /// Reads the value of the <c>ConditionStatus</c> property for an item specified by <paramref name="itemId"/>,
  /// on a server specified by <paramref name="machineName"/> and <paramref name="serverClass"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="machineName">
  /// The name of the computer where the server resides.
  /// </param>
  /// <param name="serverClass">
  /// The class of the OPC server.
  /// </param>
  /// <param name="itemId">
  /// The identifier of the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>ConditionStatus</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>ConditionStatus</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static string GetConditionStatusPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
      [NotNull] string itemId)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(machineName, nameof(machineName));
    Always.RequiresNotNull(serverClass, nameof(serverClass));
    Always.RequiresNotNull(itemId, nameof(itemId));

    return client.GetConditionStatusPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
  }

  #endregion

  #region GetDataTypePropertyValue

  /// <overloads>
  /// <summary>
  /// Reads the value of the <c>DataType</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>DataType</c> property, see the OPC DA Specification.
  /// </remarks>
  /// </overloads>
  /// <summary>
  /// Reads the value of the <c>DataType</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="serverDescriptor">
  /// The <see cref="ServerDescriptor"/> value that identifies the server.
  /// </param>
  /// <param name="nodeDescriptor">
  /// The <see cref="DANodeDescriptor"/> value that identifies the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>DataType</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>DataType</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static VarType GetDataTypePropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

    // The server reports the data type as a 16-bit signed value, so it is first reinterpreted as
    // unsigned and only then converted to VarType. This keeps the bit pattern for codes at or
    // above 0x8000 instead of treating them as negative. For example, a raw value of -32768
    // becomes 32768, and -1 becomes 65535. Dropping the ushort step would change which VarType
    // such codes map to.
    return (VarType) (ushort) GetPropertyValueInt16(client, serverDescriptor, nodeDescriptor, DAPropertyIds.DataType);
  }

  /// <summary>
  /// Reads the value of the <c>DataType</c> property for an item specified by <paramref name="itemId"/>,
  /// on a server specified by <paramref name="machineName"/> and <paramref name="serverClass"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="machineName">
  /// The name of the computer where the server resides.
  /// </param>
  /// <param name="serverClass">
  /// The class of the OPC server.
  /// </param>
  /// <param name="itemId">
  /// The identifier of the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>DataType</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>DataType</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static VarType GetDataTypePropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
      [NotNull] string itemId)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(machineName, nameof(machineName));
    Always.RequiresNotNull(serverClass, nameof(serverClass));
    Always.RequiresNotNull(itemId, nameof(itemId));

    // This overload passes the raw item ID string on, so it behaves the same as the string-based
    // call path. Keep the two overloads in step if the DataType conversion changes.
    return client.GetDataTypePropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
  }

  #endregion

  #region GetDeadbandPropertyValue

  /// <overloads>
  /// <summary>
  /// Reads the value of the <c>Deadband</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>Deadband</c> property, see the OPC DA Specification.
  /// </remarks>
  /// </overloads>
  /// <summary>
  /// Reads the value of the <c>Deadband</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="serverDescriptor">
  /// The <see cref="ServerDescriptor"/> value that identifies the server.
  /// </param>
  /// <param name="nodeDescriptor">
  /// The <see cref="DANodeDescriptor"/> value that identifies the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>Deadband</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>Deadband</c> property, see the OPC DA Specification.
  /// </remarks>
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static double GetDeadbandPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

    return GetPropertyValueDouble(client, serverDescriptor, nodeDescriptor, DAPropertyIds.Deadband);
  }

  /// <summary>
  /// Reads the value of the <c>Deadband</c> property for an item specified by <paramref name="itemId"/>, on a server
  /// specified by <paramref name="machineName"/> and <paramref name="serverClass"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="machineName">
  /// The name of the computer where the server resides.
  /// </param>
  /// <param name="serverClass">
  /// The class of the OPC server.
  /// </param>
  /// <param name="itemId">
  /// The identifier of the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>Deadband</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>Deadband</c> property, see the OPC DA Specification.
  /// </remarks>
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static double GetDeadbandPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
      [NotNull] string itemId)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(machineName, nameof(machineName));
    Always.RequiresNotNull(serverClass, nameof(serverClass));
    Always.RequiresNotNull(itemId, nameof(itemId));

    return client.GetDeadbandPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
  }

  #endregion

  #region GetDescriptionPropertyValue

  /// <overloads>
  /// <summary>
  /// Reads the value of the <c>Description</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>Description</c> property, see the OPC DA Specification.
  /// </remarks>
  /// </overloads>
  /// <summary>
  /// Reads the value of the <c>Description</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="serverDescriptor">
  /// The <see cref="ServerDescriptor"/> value that identifies the server.
  /// </param>
  /// <param name="nodeDescriptor">
  /// The <see cref="DANodeDescriptor"/> value that identifies the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>Description</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>Description</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static string GetDescriptionPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

    return GetPropertyValueString(client, serverDescriptor, nodeDescriptor, DAPropertyIds.Description);
  }

  /// <summary>
  /// Reads the value of the <c>Description</c> property for an item specified by <paramref name="itemId"/>,
  /// on a server specified by <paramref name="machineName"/> and <paramref name="serverClass"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="machineName">
  /// The name of the computer where the server resides.
  /// </param>
  /// <param name="serverClass">
  /// The class of the OPC server.
  /// </param>
  /// <param name="itemId">
  /// The identifier of the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>Description</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>Description</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static string GetDescriptionPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
      [NotNull] string itemId)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(machineName, nameof(machineName));
    Always.RequiresNotNull(serverClass, nameof(serverClass));
    Always.RequiresNotNull(itemId, nameof(itemId));

    return client.GetDescriptionPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
  }

  #endregion

  #region GetDeviationLimitPropertyValue

  /// <overloads>
  /// <summary>
  /// Reads the value of the <c>DeviationLimit</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>DeviationLimit</c> property, see the OPC DA Specification.
  /// </remarks>
  /// </overloads>
  /// <summary>
  /// Reads the value of the <c>DeviationLimit</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="serverDescriptor">
  /// The <see cref="ServerDescriptor"/> value that identifies the server.
  /// </param>
  /// <param name="nodeDescriptor">
  /// The <see cref="DANodeDescriptor"/> value that identifies the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>DeviationLimit</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>DeviationLimit</c> property, see the OPC DA Specification.
  /// </remarks>
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static double GetDeviationLimitPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

    return GetPropertyValueDouble(client, serverDescriptor, nodeDescriptor, DAPropertyIds.DeviationLimit);
  }

  /// <summary>
  /// Reads the value of the <c>DeviationLimit</c> property for an item specified by <paramref name="itemId"/>,
  /// on a server specified by <paramref name="machineName"/> and <paramref name="serverClass"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="machineName">
  /// The name of the computer where the server resides.
  /// </param>
  /// <param name="serverClass">
  /// The class of the OPC server.
  /// </param>
  /// <param name="itemId">
  /// The identifier of the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>DeviationLimit</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>DeviationLimit</c> property, see the OPC DA Specification.
  /// </remarks>
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static double GetDeviationLimitPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
      [NotNull] string itemId)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(machineName, nameof(machineName));
    Always.RequiresNotNull(serverClass, nameof(serverClass));
    Always.RequiresNotNull(itemId, nameof(itemId));

    return client.GetDeviationLimitPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
  }

  #endregion

  #region GetEUInfoPropertyValue

  /// <overloads>
  /// <summary>
  /// Reads the value of the <c>EUInfo</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>EUInfo</c> property, see the OPC DA Specification.
  /// </remarks>
  /// </overloads>
  /// <summary>
  /// Reads the value of the <c>EUInfo</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="serverDescriptor">
  /// The <see cref="ServerDescriptor"/> value that identifies the server.
  /// </param>
  /// <param name="nodeDescriptor">
  /// The <see cref="DANodeDescriptor"/> value that identifies the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>EUInfo</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>EUInfo</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [ItemCanBeNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static string[] GetEUInfoPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

    // The returned array is declared not null, but its elements may be null, as the ItemCanBeNull
    // attribute on the method states. Callers indexing into the result must allow for null
    // entries.
    return GetPropertyValueArrayOfString(client, serverDescriptor, nodeDescriptor, DAPropertyIds.EUInfo);
  }

  /// <summary>
  /// Reads the value of the <c>EUInfo</c> property for an item specified by <paramref name="itemId"/>,
  /// on a server specified by <paramref name="machineName"/> and <paramref name="serverClass"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="machineName">
  /// The name of the computer where the server resides.
  /// </param>
  /// <param name="serverClass">
  /// The class of the OPC server.
  /// </param>
  /// <param name="itemId">
  /// The identifier of the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>EUInfo</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>EUInfo</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [ItemCanBeNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static string[] GetEUInfoPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
      [NotNull] string itemId)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(machineName, nameof(machineName));
    Always.RequiresNotNull(serverClass, nameof(serverClass));
    Always.RequiresNotNull(itemId, nameof(itemId));

    return client.GetEUInfoPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
  }

  #endregion

  #region GetEUTypePropertyValue

  /// <overloads>
  /// <summary>
  /// Reads the value of the <c>EUType</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>EUType</c> property, see the OPC DA Specification.
  /// </remarks>
  /// </overloads>
  /// <summary>
  /// Reads the value of the <c>EUType</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="serverDescriptor">
  /// The <see cref="ServerDescriptor"/> value that identifies the server.
  /// </param>
  /// <param name="nodeDescriptor">
  /// The <see cref="DANodeDescriptor"/> value that identifies the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>EUType</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>EUType</c> property, see the OPC DA Specification.
  /// </remarks>
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static int GetEUTypePropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

    // Unlike DataType, this value is returned as a plain int with no enum mapping. Its meaning
    // comes from the server and the specification.
    return GetPropertyValueInt32(client, serverDescriptor, nodeDescriptor, DAPropertyIds.EUType);
  }

  /// <summary>
  /// Reads the value of the <c>EUType</c> property for an item specified by <paramref name="itemId"/>,
  /// on a server specified by <paramref name="machineName"/> and <paramref name="serverClass"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="machineName">
  /// The name of the computer where the server resides.
  /// </param>
  /// <param name="serverClass">
  /// The class of the OPC server.
  /// </param>
  /// <param name="itemId">
  /// The identifier of the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>EUType</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>EUType</c> property, see the OPC DA Specification.
  /// </remarks>
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static int GetEUTypePropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
      [NotNull] string itemId)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(machineName, nameof(machineName));
    Always.RequiresNotNull(serverClass, nameof(serverClass));
    Always.RequiresNotNull(itemId, nameof(itemId));

    return client.GetEUTypePropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
  }

  #endregion

  #region GetEUUnitsPropertyValue

  /// <overloads>
  /// <summary>
  /// Reads the value of the <c>EUUnits</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>EUUnits</c> property, see the OPC DA Specification.
  /// </remarks>
  /// </overloads>
  /// <summary>
  /// Reads the value of the <c>EUUnits</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="serverDescriptor">
  /// The <see cref="ServerDescriptor"/> value that identifies the server.
  /// </param>
  /// <param name="nodeDescriptor">
  /// The <see cref="DANodeDescriptor"/> value that identifies the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>EUUnits</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>EUUnits</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static string GetEUUnitsPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

    return GetPropertyValueString(client, serverDescriptor, nodeDescriptor, DAPropertyIds.EUUnits);
  }

  /// <summary>
  /// Reads the value of the <c>EUUnits</c> property for an item specified by <paramref name="itemId"/>,
  /// on a server specified by <paramref name="machineName"/> and <paramref name="serverClass"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="machineName">
  /// The name of the computer where the server resides.
  /// </param>
  /// <param name="serverClass">
  /// The class of the OPC server.
  /// </param>
  /// <param name="itemId">
  /// The identifier of the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>EUUnits</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>EUUnits</c> property, see the OPC DA Specification.
  /// </remarks>
  [NotNull]
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static string GetEUUnitsPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] [ValueDomain(typeof(UncOrDnsComputerNameValueDomain))] string machineName, [NotNull] string serverClass,
      [NotNull] string itemId)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(machineName, nameof(machineName));
    Always.RequiresNotNull(serverClass, nameof(serverClass));
    Always.RequiresNotNull(itemId, nameof(itemId));

    return client.GetEUUnitsPropertyValue(new ServerDescriptor(machineName, serverClass), itemId);
  }

  #endregion

  #region GetHighEUPropertyValue

  /// <overloads>
  /// <summary>
  /// Reads the value of the <c>HighEU</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>HighEU</c> property, see the OPC DA Specification.
  /// </remarks>
  /// </overloads>
  /// <summary>
  /// Reads the value of the <c>HighEU</c> property for an item specified by <paramref name="nodeDescriptor"/>,
  /// on a server specified by <paramref name="serverDescriptor"/>.
  /// </summary>
  /// <param name="client">
  /// The <see cref="IEasyDAClient"/> instance on which this extension method is called.
  /// </param>
  /// <param name="serverDescriptor">
  /// The <see cref="ServerDescriptor"/> value that identifies the server.
  /// </param>
  /// <param name="nodeDescriptor">
  /// The <see cref="DANodeDescriptor"/> value that identifies the OPC item.
  /// </param>
  /// <returns>
  /// The value of the <c>HighEU</c> property.
  /// </returns>
  /// <remarks>
  /// For detailed information about the OPC Data Access <c>HighEU</c> property, see the OPC DA Specification.
  /// </remarks>
  [Throws(typeof(ArgumentNullException))]
  [Throws(typeof(OpcException))]
  public static double GetHighEUPropertyValue([NotNull] this IEasyDAClient client,
      [NotNull] ServerDescriptor serverDescriptor, [NotNull] DANodeDescriptor nodeDescriptor)
  {
    Always.RequiresNotNull(client, nameof(client));
    Always.RequiresNotNull(serverDescriptor, nameof(serverDescriptor));
    Always.RequiresNotNull(nodeDescriptor, nameof(nodeDescriptor));

    // The value is read under the HighEU property ID as a double. The matching machine-name
    // overload for this property is not part of this region.
    return GetPropertyValueDouble(client, serverDescriptor, nodeDescriptor, DAPropertyIds.HighEU);
  }
  #endregion
}
