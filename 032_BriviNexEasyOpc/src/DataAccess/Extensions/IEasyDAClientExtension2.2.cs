namespace BriviNex.EasyOpc.DataAccess.Extensions
{
	#region Using Directives

	using System;
	using System.Diagnostics.Contracts;
	using JetBrains.Annotations;

	#endregion

	/// <summary>
	/// Provides extensions of the <see cref="IEasyDAClient"/> class.
	/// </summary>
	public static partial class IEasyDAClientExtension2
	{
		#region Extension methods

			#region OfDateTime

				#region ReadItemValueArrayOfDateTime overloads

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="DateTime"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="machineName">Name of the machine where to look for the server.</param>
				/// <param name="serverClass">
				/// Class of the server. For OPC Data Access, it is either ProgID (for COM-based communication) or URL
				/// (for XML DA communication).
				/// </param>
				/// <param name="itemId">The name of the OPC data access item to read.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static DateTime[] ReadItemValueArrayOfDateTime(
					[NotNull] this IEasyDAClient client,
					[NotNull] string machineName,
					[NotNull] string serverClass,
					[NotNull] string itemId)
				{
					#region Contracts

					// The [NotNull] attributes are JetBrains annotations used only by static
					// analysis and have no effect at run time, so each reference argument is
					// checked again here. The string passed with each check must match the
					// parameter's name, because that name is what a failed check reports.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					// Only null is rejected for machineName; an empty string passes this check.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
					// serverClass may be a ProgID for COM-based access or a URL for XML DA access,
					// and this check does not tell the two apart.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
					// Only null is rejected for itemId; its content is not examined in this
					// method.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<DateTime[]>();

					#endregion

					// Elements are DateTime values, so each holds 100-nanosecond ticks between
					// year 1 and year 9999.
					DateTime[] result = default(DateTime[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="DateTime"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="machineName">Name of the machine where to look for the server.</param>
				/// <param name="serverClass">
				/// Class of the server. For OPC Data Access, it is either ProgID (for COM-based communication) or URL
				/// (for XML DA communication).
				/// </param>
				/// <param name="itemId">The name of the OPC data access item to read.</param>
				/// <param name="valueAge">Age of the read value in milliseconds.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				/// <exception cref="ArgumentOutOfRangeException"><paramref name="valueAge"/> is less than 0.</exception>
				[NotNull]
				public static DateTime[] ReadItemValueArrayOfDateTime(
					[NotNull] this IEasyDAClient client,
					[NotNull] string machineName,
					[NotNull] string serverClass,
					[NotNull] string itemId,
					int valueAge)
				{
					#region Contracts

					// These are the same four null checks as in the overload without valueAge, in
					// the same order; keep both lists in step when an argument is added or
					// renamed.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
					// valueAge is an int and cannot be null, so only its range is checked.
					// DAUtilities.IsValidValueAge decides which values are accepted, and a
					// rejected value raises ArgumentOutOfRangeException. The value is in
					// milliseconds, so 2500 stands for 2.5 seconds. Contract.Requires<TException>
					// only works when the Code Contracts rewriter processes the assembly. The
					// second argument is the user message, not a parameter name.
					Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<DateTime[]>();

					#endregion

					DateTime[] result = default(DateTime[]);
					return result;
				}

				#endregion

			#endregion

			#region OfDecimal

				#region ReadItemValueArrayOfDecimal overloads

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Decimal"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="serverDescriptor">The descriptor of the server to use. Its <see cref="ServerDescriptor.ServerClass"/> property must be a ProgID.</param>
				/// <param name="nodeDescriptor">The descriptor of an OPC data access item to read.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static decimal[] ReadItemValueArrayOfDecimal(
					[NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor,
					[NotNull] DANodeDescriptor nodeDescriptor)
				{
					#region Contracts

					// The descriptor overloads check the client and both descriptors for null and
					// nothing else. The summary requires ServerDescriptor.ServerClass to be a
					// ProgID, but this method does not test that.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
					// nodeDescriptor takes the place of the itemId string used by the machine-name
					// overloads, so its null check plays the same role.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<decimal[]>();

					#endregion

					// Elements are decimal, which holds 28 to 29 significant decimal digits, so a
					// value such as 0.1 is stored exactly, unlike in double or float.
					decimal[] result = default(decimal[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Decimal"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="serverDescriptor">The descriptor of the server to use. Its <see cref="ServerDescriptor.ServerClass"/> property must be a ProgID.</param>
				/// <param name="nodeDescriptor">The descriptor of an OPC data access item to read.</param>
				/// <param name="readParameters">The parameters that are essential to read the value.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static decimal[] ReadItemValueArrayOfDecimal(
					[NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor,
					[NotNull] DANodeDescriptor nodeDescriptor,
					[NotNull] DAReadParameters readParameters)
				{
					#region Contracts

					// This overload adds readParameters to the three-argument descriptor form; the
					// checks for the shared arguments run first and in the same order.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
					// readParameters must not be null. A caller that has no read parameters uses
					// the three-argument overload instead.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(readParameters, "readParameters");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<decimal[]>();

					#endregion

					decimal[] result = default(decimal[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Decimal"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="machineName">Name of the machine where to look for the server.</param>
				/// <param name="serverClass">
				/// Class of the server. For OPC Data Access, it is either ProgID (for COM-based communication) or URL
				/// (for XML DA communication).
				/// </param>
				/// <param name="itemId">The name of the OPC data access item to read.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static decimal[] ReadItemValueArrayOfDecimal(
					[NotNull] this IEasyDAClient client,
					[NotNull] string machineName,
					[NotNull] string serverClass,
					[NotNull] string itemId)
				{
					#region Contracts

					// The machine-name overloads accept plain strings, so null is the only input
					// rejected before the server is contacted.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
					// itemId names the item on the server given by machineName and serverClass; it
					// is checked last, after the server arguments.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<decimal[]>();

					#endregion

					decimal[] result = default(decimal[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Decimal"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="machineName">Name of the machine where to look for the server.</param>
				/// <param name="serverClass">
				/// Class of the server. For OPC Data Access, it is either ProgID (for COM-based communication) or URL
				/// (for XML DA communication).
				/// </param>
				/// <param name="itemId">The name of the OPC data access item to read.</param>
				/// <param name="valueAge">Age of the read value in milliseconds.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				/// <exception cref="ArgumentOutOfRangeException"><paramref name="valueAge"/> is less than 0.</exception>
				[NotNull]
				public static decimal[] ReadItemValueArrayOfDecimal(
					[NotNull] this IEasyDAClient client,
					[NotNull] string machineName,
					[NotNull] string serverClass,
					[NotNull] string itemId,
					int valueAge)
				{
					#region Contracts

					// These are the same null checks as in the four-argument overload; only the
					// valueAge check below is added.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
					// A rejected valueAge raises ArgumentOutOfRangeException, as the exception tag
					// above documents. The bound is whatever DAUtilities.IsValidValueAge accepts.
					Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<decimal[]>();

					#endregion

					decimal[] result = default(decimal[]);
					return result;
				}

				#endregion

			#endregion

			#region OfDouble

				#region ReadItemValueArrayOfDouble overloads

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Double"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="serverDescriptor">The descriptor of the server to use. Its <see cref="ServerDescriptor.ServerClass"/> property must be a ProgID.</param>
				/// <param name="nodeDescriptor">The descriptor of an OPC data access item to read.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static double[] ReadItemValueArrayOfDouble(
					[NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor,
					[NotNull] DANodeDescriptor nodeDescriptor)
				{
					#region Contracts

					// These are the same descriptor null checks as in the other element types, so
					// a change to the argument rules has to be copied to each type section.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<double[]>();

					#endregion

					// Elements are double, a 64-bit binary float with about 15 to 16 significant
					// digits. A decimal fraction such as 0.1 is held only approximately.
					double[] result = default(double[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Double"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="serverDescriptor">The descriptor of the server to use. Its <see cref="ServerDescriptor.ServerClass"/> property must be a ProgID.</param>
				/// <param name="nodeDescriptor">The descriptor of an OPC data access item to read.</param>
				/// <param name="readParameters">The parameters that are essential to read the value.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static double[] ReadItemValueArrayOfDouble(
					[NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor,
					[NotNull] DANodeDescriptor nodeDescriptor,
					[NotNull] DAReadParameters readParameters)
				{
					#region Contracts

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
					// readParameters is checked after the descriptors, so a call with several null
					// arguments reports the descriptor first.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(readParameters, "readParameters");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<double[]>();

					#endregion

					double[] result = default(double[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Double"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="machineName">Name of the machine where to look for the server.</param>
				/// <param name="serverClass">
				/// Class of the server. For OPC Data Access, it is either ProgID (for COM-based communication) or URL
				/// (for XML DA communication).
				/// </param>
				/// <param name="itemId">The name of the OPC data access item to read.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static double[] ReadItemValueArrayOfDouble(
					[NotNull] this IEasyDAClient client,
					[NotNull] string machineName,
					[NotNull] string serverClass,
					[NotNull] string itemId)
				{
					#region Contracts

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<double[]>();

					#endregion

					double[] result = default(double[]);
					// This returns double elements for the same item arguments as the decimal and
					// float overloads; only the element type differs between these sections.
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Double"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="machineName">Name of the machine where to look for the server.</param>
				/// <param name="serverClass">
				/// Class of the server. For OPC Data Access, it is either ProgID (for COM-based communication) or URL
				/// (for XML DA communication).
				/// </param>
				/// <param name="itemId">The name of the OPC data access item to read.</param>
				/// <param name="valueAge">Age of the read value in milliseconds.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				/// <exception cref="ArgumentOutOfRangeException"><paramref name="valueAge"/> is less than 0.</exception>
				[NotNull]
				public static double[] ReadItemValueArrayOfDouble(
					[NotNull] this IEasyDAClient client,
					[NotNull] string machineName,
					[NotNull] string serverClass,
					[NotNull] string itemId,
					int valueAge)
				{
					#region Contracts

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
					// valueAge is in milliseconds; 60000 stands for one minute.
					Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<double[]>();

					#endregion

					double[] result = default(double[]);
					return result;
				}

				#endregion

			#endregion

			#region OfInt16

				#region ReadItemValueArrayOfInt16 overloads

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Int16"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="serverDescriptor">The descriptor of the server to use. Its <see cref="ServerDescriptor.ServerClass"/> property must be a ProgID.</param>
				/// <param name="nodeDescriptor">The descriptor of an OPC data access item to read.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static short[] ReadItemValueArrayOfInt16(
					[NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor,
					[NotNull] DANodeDescriptor nodeDescriptor)
				{
					#region Contracts

					// These are the descriptor null checks for the Int16 overloads, identical to
					// those of every other element type.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<short[]>();

					#endregion

					// Elements are 16-bit signed integers, so each lies between -32768 and 32767.
					short[] result = default(short[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Int16"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="serverDescriptor">The descriptor of the server to use. Its <see cref="ServerDescriptor.ServerClass"/> property must be a ProgID.</param>
				/// <param name="nodeDescriptor">The descriptor of an OPC data access item to read.</param>
				/// <param name="readParameters">The parameters that are essential to read the value.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static short[] ReadItemValueArrayOfInt16(
					[NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor,
					[NotNull] DANodeDescriptor nodeDescriptor,
					[NotNull] DAReadParameters readParameters)
				{
					#region Contracts

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
					// readParameters must not be null; the rest of this contract block matches the
					// three-argument descriptor overload.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(readParameters, "readParameters");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<short[]>();

					#endregion

					short[] result = default(short[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Int16"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="machineName">Name of the machine where to look for the server.</param>
				/// <param name="serverClass">
				/// Class of the server. For OPC Data Access, it is either ProgID (for COM-based communication) or URL
				/// (for XML DA communication).
				/// </param>
				/// <param name="itemId">The name of the OPC data access item to read.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static short[] ReadItemValueArrayOfInt16(
					[NotNull] this IEasyDAClient client,
					[NotNull] string machineName,
					[NotNull] string serverClass,
					[NotNull] string itemId)
				{
					#region Contracts

					// Only nullness of the four references is checked; the element type plays no
					// part in the preconditions.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<short[]>();

					#endregion

					short[] result = default(short[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Int16"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="machineName">Name of the machine where to look for the server.</param>
				/// <param name="serverClass">
				/// Class of the server. For OPC Data Access, it is either ProgID (for COM-based communication) or URL
				/// (for XML DA communication).
				/// </param>
				/// <param name="itemId">The name of the OPC data access item to read.</param>
				/// <param name="valueAge">Age of the read value in milliseconds.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				/// <exception cref="ArgumentOutOfRangeException"><paramref name="valueAge"/> is less than 0.</exception>
				[NotNull]
				public static short[] ReadItemValueArrayOfInt16(
					[NotNull] this IEasyDAClient client,
					[NotNull] string machineName,
					[NotNull] string serverClass,
					[NotNull] string itemId,
					int valueAge)
				{
					#region Contracts

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
					// DAUtilities.IsValidValueAge decides the accepted range; the exception tag
					// above documents that values below 0 are rejected.
					Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<short[]>();

					#endregion

					short[] result = default(short[]);
					return result;
				}

				#endregion

			#endregion

			#region OfInt32

				#region ReadItemValueArrayOfInt32 overloads

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Int32"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="serverDescriptor">The descriptor of the server to use. Its <see cref="ServerDescriptor.ServerClass"/> property must be a ProgID.</param>
				/// <param name="nodeDescriptor">The descriptor of an OPC data access item to read.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static int[] ReadItemValueArrayOfInt32(
					[NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor,
					[NotNull] DANodeDescriptor nodeDescriptor)
				{
					#region Contracts

					// These are the descriptor null checks for the Int32 overloads, in the same
					// order as in the other sections.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<int[]>();

					#endregion

					// Elements are 32-bit signed integers, so each lies between -2147483648 and
					// 2147483647.
					int[] result = default(int[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Int32"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="serverDescriptor">The descriptor of the server to use. Its <see cref="ServerDescriptor.ServerClass"/> property must be a ProgID.</param>
				/// <param name="nodeDescriptor">The descriptor of an OPC data access item to read.</param>
				/// <param name="readParameters">The parameters that are essential to read the value.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static int[] ReadItemValueArrayOfInt32(
					[NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor,
					[NotNull] DANodeDescriptor nodeDescriptor,
					[NotNull] DAReadParameters readParameters)
				{
					#region Contracts

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
					// readParameters is checked last among the reference arguments, so an earlier
					// null argument is reported before it.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(readParameters, "readParameters");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<int[]>();

					#endregion

					int[] result = default(int[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Int32"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="machineName">Name of the machine where to look for the server.</param>
				/// <param name="serverClass">
				/// Class of the server. For OPC Data Access, it is either ProgID (for COM-based communication) or URL
				/// (for XML DA communication).
				/// </param>
				/// <param name="itemId">The name of the OPC data access item to read.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static int[] ReadItemValueArrayOfInt32(
					[NotNull] this IEasyDAClient client,
					[NotNull] string machineName,
					[NotNull] string serverClass,
					[NotNull] string itemId)
				{
					#region Contracts

					// These are the same four null checks as in every machine-name overload; only
					// the result type changes from section to section.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<int[]>();

					#endregion

					int[] result = default(int[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Int32"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="machineName">Name of the machine where to look for the server.</param>
				/// <param name="serverClass">
				/// Class of the server. For OPC Data Access, it is either ProgID (for COM-based communication) or URL
				/// (for XML DA communication).
				/// </param>
				/// <param name="itemId">The name of the OPC data access item to read.</param>
				/// <param name="valueAge">Age of the read value in milliseconds.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				/// <exception cref="ArgumentOutOfRangeException"><paramref name="valueAge"/> is less than 0.</exception>
				[NotNull]
				public static int[] ReadItemValueArrayOfInt32(
					[NotNull] this IEasyDAClient client,
					[NotNull] string machineName,
					[NotNull] string serverClass,
					[NotNull] string itemId,
					int valueAge)
				{
					#region Contracts

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
					// valueAge is the only argument with a range rule; the others are only tested
					// for null.
					Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<int[]>();

					#endregion

					int[] result = default(int[]);
					return result;
				}

				#endregion

			#endregion

			#region OfInt64

				#region ReadItemValueArrayOfInt64 overloads

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Int64"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="serverDescriptor">The descriptor of the server to use. Its <see cref="ServerDescriptor.ServerClass"/> property must be a ProgID.</param>
				/// <param name="nodeDescriptor">The descriptor of an OPC data access item to read.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static long[] ReadItemValueArrayOfInt64(
					[NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor,
					[NotNull] DANodeDescriptor nodeDescriptor)
				{
					#region Contracts

					// These are the descriptor null checks for the Int64 overloads.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<long[]>();

					#endregion

					// Elements are 64-bit signed integers, so each lies between
					// -9223372036854775808 and 9223372036854775807.
					long[] result = default(long[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Int64"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="serverDescriptor">The descriptor of the server to use. Its <see cref="ServerDescriptor.ServerClass"/> property must be a ProgID.</param>
				/// <param name="nodeDescriptor">The descriptor of an OPC data access item to read.</param>
				/// <param name="readParameters">The parameters that are essential to read the value.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static long[] ReadItemValueArrayOfInt64(
					[NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor,
					[NotNull] DANodeDescriptor nodeDescriptor,
					[NotNull] DAReadParameters readParameters)
				{
					#region Contracts

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
					// readParameters must not be null; a caller without read parameters uses the
					// three-argument overload.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(readParameters, "readParameters");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<long[]>();

					#endregion

					long[] result = default(long[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Int64"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="machineName">Name of the machine where to look for the server.</param>
				/// <param name="serverClass">
				/// Class of the server. For OPC Data Access, it is either ProgID (for COM-based communication) or URL
				/// (for XML DA communication).
				/// </param>
				/// <param name="itemId">The name of the OPC data access item to read.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static long[] ReadItemValueArrayOfInt64(
					[NotNull] this IEasyDAClient client,
					[NotNull] string machineName,
					[NotNull] string serverClass,
					[NotNull] string itemId)
				{
					#region Contracts

					// machineName, serverClass and itemId are all required; an empty string is not
					// rejected here.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<long[]>();

					#endregion

					long[] result = default(long[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Int64"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="machineName">Name of the machine where to look for the server.</param>
				/// <param name="serverClass">
				/// Class of the server. For OPC Data Access, it is either ProgID (for COM-based communication) or URL
				/// (for XML DA communication).
				/// </param>
				/// <param name="itemId">The name of the OPC data access item to read.</param>
				/// <param name="valueAge">Age of the read value in milliseconds.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				/// <exception cref="ArgumentOutOfRangeException"><paramref name="valueAge"/> is less than 0.</exception>
				[NotNull]
				public static long[] ReadItemValueArrayOfInt64(
					[NotNull] this IEasyDAClient client,
					[NotNull] string machineName,
					[NotNull] string serverClass,
					[NotNull] string itemId,
					int valueAge)
				{
					#region Contracts

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
					// valueAge is in milliseconds; 500 stands for half a second.
					Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<long[]>();

					#endregion

					long[] result = default(long[]);
					return result;
				}

				#endregion

			#endregion

			#region OfIntPtr

				#region ReadItemValueArrayOfIntPtr overloads

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="IntPtr"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="serverDescriptor">The descriptor of the server to use. Its <see cref="ServerDescriptor.ServerClass"/> property must be a ProgID.</param>
				/// <param name="nodeDescriptor">The descriptor of an OPC data access item to read.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static IntPtr[] ReadItemValueArrayOfIntPtr(
					[NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor,
					[NotNull] DANodeDescriptor nodeDescriptor)
				{
					#region Contracts

					// These are the descriptor null checks for the IntPtr overloads.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IntPtr[]>();

					#endregion

					// IntPtr is 4 bytes in a 32-bit process and 8 bytes in a 64-bit process, so
					// the range of each element depends on the process the client runs in.
					IntPtr[] result = default(IntPtr[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="IntPtr"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="serverDescriptor">The descriptor of the server to use. Its <see cref="ServerDescriptor.ServerClass"/> property must be a ProgID.</param>
				/// <param name="nodeDescriptor">The descriptor of an OPC data access item to read.</param>
				/// <param name="readParameters">The parameters that are essential to read the value.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static IntPtr[] ReadItemValueArrayOfIntPtr(
					[NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor,
					[NotNull] DANodeDescriptor nodeDescriptor,
					[NotNull] DAReadParameters readParameters)
				{
					#region Contracts

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
					// readParameters is checked after both descriptors, in the same order as in
					// the other readParameters overloads.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(readParameters, "readParameters");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IntPtr[]>();

					#endregion

					IntPtr[] result = default(IntPtr[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="IntPtr"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="machineName">Name of the machine where to look for the server.</param>
				/// <param name="serverClass">
				/// Class of the server. For OPC Data Access, it is either ProgID (for COM-based communication) or URL
				/// (for XML DA communication).
				/// </param>
				/// <param name="itemId">The name of the OPC data access item to read.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static IntPtr[] ReadItemValueArrayOfIntPtr(
					[NotNull] this IEasyDAClient client,
					[NotNull] string machineName,
					[NotNull] string serverClass,
					[NotNull] string itemId)
				{
					#region Contracts

					// These are the same four null checks as in the other machine-name overloads.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IntPtr[]>();

					#endregion

					IntPtr[] result = default(IntPtr[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="IntPtr"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="machineName">Name of the machine where to look for the server.</param>
				/// <param name="serverClass">
				/// Class of the server. For OPC Data Access, it is either ProgID (for COM-based communication) or URL
				/// (for XML DA communication).
				/// </param>
				/// <param name="itemId">The name of the OPC data access item to read.</param>
				/// <param name="valueAge">Age of the read value in milliseconds.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				/// <exception cref="ArgumentOutOfRangeException"><paramref name="valueAge"/> is less than 0.</exception>
				[NotNull]
				public static IntPtr[] ReadItemValueArrayOfIntPtr(
					[NotNull] this IEasyDAClient client,
					[NotNull] string machineName,
					[NotNull] string serverClass,
					[NotNull] string itemId,
					int valueAge)
				{
					#region Contracts

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(machineName, "machineName");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverClass, "serverClass");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(itemId, "itemId");
					// Only values accepted by DAUtilities.IsValidValueAge pass. The other
					// arguments are checked before it, so a null argument is reported ahead of a
					// bad valueAge.
					Contract.Requires<ArgumentOutOfRangeException>(DAUtilities.IsValidValueAge(valueAge), "valueAge");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<IntPtr[]>();

					#endregion

					IntPtr[] result = default(IntPtr[]);
					return result;
				}

				#endregion

			#endregion

			#region OfSingle

				#region ReadItemValueArrayOfSingle overloads

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Single"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="serverDescriptor">The descriptor of the server to use. Its <see cref="ServerDescriptor.ServerClass"/> property must be a ProgID.</param>
				/// <param name="nodeDescriptor">The descriptor of an OPC data access item to read.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static float[] ReadItemValueArrayOfSingle(
					[NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor,
					[NotNull] DANodeDescriptor nodeDescriptor)
				{
					#region Contracts

					// These are the descriptor null checks for the Single overloads.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<float[]>();

					#endregion

					// Elements are float, a 32-bit binary float with about 7 significant digits.
					// For example, 16777217 cannot be held exactly and becomes 16777216.
					float[] result = default(float[]);
					return result;
				}

				/// <summary>
				/// Reads the value of the specified OPC data access item and returns it as an array of <see cref="Single"/> items.
				/// </summary>
				/// <param name="client">The client object to extend.</param>
				/// <param name="serverDescriptor">The descriptor of the server to use. Its <see cref="ServerDescriptor.ServerClass"/> property must be a ProgID.</param>
				/// <param name="nodeDescriptor">The descriptor of an OPC data access item to read.</param>
				/// <param name="readParameters">The parameters that are essential to read the value.</param>
				/// <exception cref="NativeException">Communication with an OPC server failed.</exception>
				[NotNull]
				public static float[] ReadItemValueArrayOfSingle(
					[NotNull] this IEasyDAClient client,
					[NotNull] ServerDescriptor serverDescriptor,
					[NotNull] DANodeDescriptor nodeDescriptor,
					[NotNull] DAReadParameters readParameters)
				{
					#region Contracts

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(client, "client");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(serverDescriptor, "serverDescriptor");
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(nodeDescriptor, "nodeDescriptor");
					// readParameters must not be null, as in the readParameters overloads of the
					// other element types.
					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.RequiresNotNull(readParameters, "readParameters");

					BriviNex.BaseLib.Diagnostics.Contracts.ContractUtils.EnsuresNotNullResult<float[]>();

					#endregion

					float[] result = default(float[]);
					return result;
				}

				#endregion

			#endregion


		#endregion
	}
}
