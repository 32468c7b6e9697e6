// The constructor of DAItemChangedObservable<TValue> that its default constructor calls (like those of
// AENotificationObservable): the client selector and alias provider of DAClientReactive.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JetBrains.Annotations;
using BriviNex.BaseLib.Aliasing;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.EasyOpc.DataAccess.OperationModel;

namespace BriviNex.EasyOpc.DataAccess.Reactive
{
    public sealed partial class DAItemChangedObservable<TValue>
    {
        /// <summary>
        /// Initializes a new instance that observes the given OPC items with the client the selector selects.
        /// </summary>
        public DAItemChangedObservable([NotNull] EasyDAClientSelector clientSelector, [NotNull] IAliasProvider aliasProvider,
            [NotNull, ItemNotNull] IEnumerable<DAItemGroupArguments> arguments)
            : base(Always.PassThroughNonNull(clientSelector, nameof(clientSelector)), Always.PassThroughNonNull(aliasProvider, nameof(aliasProvider)))
        {
            Always.RequiresAllNotNull(arguments, nameof(arguments));
            Arguments = new Collection<DAItemGroupArguments>(arguments.ToList());
            _constructed = true;
        }
    }
}
