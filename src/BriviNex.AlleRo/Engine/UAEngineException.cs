using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using BriviNex.BaseLib;
using BriviNex.BaseLib.Collections.ComTypes;
using BriviNex.BaseLib.ComTypes;
using BriviNex.EasyOpc.UA.Engine.ComTypes;
using System.ComponentModel;

namespace BriviNex.EasyOpc.UA.Engine;

/// <summary>
/// An exception that originates in the OPC-UA engine and not in the OPC service (or OPC-UA SDK).
/// </summary>
[Serializable]
[ClassInterface(ClassInterfaceType.None)]
[ComDefaultInterface(typeof(_UAEngineException))]
[ComVisible(true)]
[Description("An exception that originates in the OPC-UA engine and not in the OPC service (or OPC-UA SDK).")]
[Guid("2E5C4D0B-6A7F-4E0C-9C61-3C8F4B1D2A55")]
public class UAEngineException : Exception2, _UAEngineException
{
	/// <summary>
	/// The key in <see cref="Exception.Data"/> under which the list of activity events gathered for the failed
	/// operation is stored.
	/// </summary>
	public const string ActivityEventListExceptionDataKey = "BriviNex.EasyOpc.UA.Engine.UAEngineException.ActivityEventList";

	/// <summary>
	/// The key in <see cref="Exception.Data"/> under which the identifier of the thread that gathered the activity
	/// events is stored.
	/// </summary>
	public const string GatheringThreadIdExceptionDataKey = "BriviNex.EasyOpc.UA.Engine.UAEngineException.GatheringThreadId";

	/// <summary>
	/// The key in <see cref="Exception.Data"/> under which the name of the SDK action that failed is stored.
	/// </summary>
	public const string SdkActionNameExceptionDataKey = "BriviNex.EasyOpc.UA.Engine.UAEngineException.SdkActionName";

	/// <summary>
	/// The default value of the <see cref="ErrorCode"/> property.
	/// </summary>
	public const int DefaultErrorCode = -1;

	/// <summary>
	/// Initializes a new instance of the class with the specified error code and message.
	/// </summary>
	/// <param name="errorCode">The error code to be associated with this exception.</param>
	/// <param name="message">The message that describes the error.</param>
	public UAEngineException(int errorCode, [NotNull] string message)
		: this(errorCode, message, null)
	{
	}

	/// <summary>
	/// Initializes a new instance of the class with the specified error code, message and inner exception.
	/// </summary>
	/// <param name="errorCode">The error code to be associated with this exception.</param>
	/// <param name="message">The message that describes the error.</param>
	/// <param name="innerException">The exception that is the cause of the current exception, or <c>null</c>.</param>
	public UAEngineException(int errorCode, [NotNull] string message, [CanBeNull] Exception innerException)
		: base(message.PassThroughNonNull(nameof(message)), innerException)
	{
		ErrorCode = errorCode;
	}

	/// <summary>
	/// Constructor for deserialization.
	/// </summary>
	protected UAEngineException([NotNull] SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		ErrorCode = info.GetInt32(nameof(ErrorCode));
	}

	/// <summary>
	/// Creates an exception with the specified error code.
	/// </summary>
	[NotNull]
	internal static UAEngineException Create(int errorCode) => Create(errorCode, innerException: null);

	/// <summary>
	/// Creates an exception with the specified error code, inner exception and message arguments.
	/// </summary>
	[NotNull]
	internal static UAEngineException Create(int errorCode, [CanBeNull] Exception innerException, [NotNull] params object[] args) =>
		new(errorCode, MakeMessage(errorCode, null, args.PassThroughNonNull(nameof(args))), innerException);

	/// <summary>
	/// Creates an exception with the specified error code, controlling parameter, inner exception and message
	/// arguments.
	/// </summary>
	/// <param name="errorCode">The error code.</param>
	/// <param name="controllingParameter">The name of the parameter (setting) that controls the check that failed.</param>
	/// <param name="innerException">The inner exception.</param>
	/// <param name="args">The message arguments.</param>
	[NotNull]
	internal static UAEngineException Create(int errorCode, [NotNull] string controllingParameter,
		[CanBeNull] Exception innerException, [NotNull] params object[] args) =>
		new(errorCode, MakeMessage(errorCode, controllingParameter.PassThroughNonNull(nameof(controllingParameter)),
			args.PassThroughNonNull(nameof(args))), innerException);

	/// <summary>
	/// Gets the error code that is associated with this exception.
	/// </summary>
	[Description("Gets the error code that is associated with this exception.")]
	[DefaultValue(DefaultErrorCode)]
	public int ErrorCode { get; }

	/// <summary>
	/// The error Id. Empty string when no error.
	/// </summary>
	[NotNull]
	public string ErrorId => this.GetErrorId();

	/// <summary>
	/// Gets a string representation of the activity events for this exception.
	/// </summary>
	[NotNull]
	public string ActivityTrace
	{
		get
		{
			if (Data[ActivityEventListExceptionDataKey] is not IEnumerable activityEvents)
				return string.Empty;
			var sb = new StringBuilder();
			foreach (object activityEvent in activityEvents)
				sb.AppendLine(activityEvent?.ToString());
			return sb.ToString();
		}
	}

	/// <inheritdoc/>
	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		base.GetObjectData(info.PassThroughNonNull(nameof(info)), context);
		info.AddValue(nameof(ErrorCode), ErrorCode);
	}

	/// <summary>
	/// Makes the message of an exception created from an error code: the code, then the controlling parameter
	/// and the arguments, when given.
	/// </summary>
	[NotNull]
	private static string MakeMessage(int errorCode, [CanBeNull] string controllingParameter, [NotNull] object[] args)
	{
		var sb = new StringBuilder();
		sb.AppendFormat(CultureInfo.InvariantCulture, "OPC-UA engine error {0}.", errorCode);
		if (args.Length != 0)
			sb.Append(" Arguments: ").Append(string.Join(", ", args.Select(arg => arg?.ToString() ?? "(null)"))).Append('.');
		if (controllingParameter is not null)
			sb.AppendFormat(CultureInfo.InvariantCulture, " The check is controlled by the '{0}' parameter.", controllingParameter);
		return sb.ToString();
	}

	#region _UAEngineException Members

	string _UAEngineException.DisplayString => ToString();

	_Dictionary _UAEngineException.Data => ((_Exception2)this).Data;

	Type _UAEngineException.GetType() => GetType();

	#endregion
}
