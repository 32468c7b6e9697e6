// The constructors of UADataChangeNotificationObservable<TValue> that its factory methods and DeepClone call: the client
// selector and alias provider default to those of UAClientReactive.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.UA.OperationModel;

namespace BriviNex.EasyOpc.UA.Reactive;

public sealed partial class UADataChangeNotificationObservable<TValue>
{
	/// <summary>
	/// Initializes a new instance with no monitored items (add them to <see cref="Arguments"/>).
	/// </summary>
	public UADataChangeNotificationObservable()
		: this(new Collection<UAMonitoredItemArguments>())
	{
	}

	/// <summary>
	/// Initializes a new instance that observes the given monitored items.
	/// </summary>
	public UADataChangeNotificationObservable([NotNull, ItemNotNull] IEnumerable<UAMonitoredItemArguments> arguments)
		: this(DefaultClientSelector, DefaultAliasProvider, arguments)
	{
	}

	/// <summary>
	/// Initializes a new instance that observes the given monitored items with the client the selector selects.
	/// </summary>
	public UADataChangeNotificationObservable([NotNull] EasyUAClientSelector clientSelector, [NotNull] IAliasProvider aliasProvider,
		[NotNull, ItemNotNull] IEnumerable<UAMonitoredItemArguments> arguments)
		: base(Always.PassThroughNonNull(clientSelector, nameof(clientSelector)), Always.PassThroughNonNull(aliasProvider, nameof(aliasProvider)))
	{
		Always.RequiresAllNotNull(arguments, nameof(arguments));
		Arguments = new Collection<UAMonitoredItemArguments>(arguments.ToList());
	}
}
