/*
 * Gathers application information through DiagnosticsUtilities inside a cancellable operation. It
 * flattens the nested dictionary into dot-joined keys, wraps each value in a ValueInfo, and passes
 * the resulting map to SetResultObject. If the operation does not complete, the method returns
 * early and no result is set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using McMaster.Extensions.CommandLineUtils;

using BriviNex.BaseLib.Collections.Generic.Internal.Extensions;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Diagnostics.Utilities;
using BriviNex.BaseLib.Internal;

namespace BriviNex.CommandLine.Commands.Diagnostics
{
    /// <summary>
    /// Command to collect application info.
    /// </summary>
    internal class CollectApplicationInfoCommand : ActionCommand
    {
        #region Construction
        public CollectApplicationInfoCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand, null, -1)
        {
            application.Description = "Collect information about this application";
        }

        public static void AddToParent(CommandBase parentCommand)
        {
            // The name string gives a long name and a short alias separated by '|'. The factory
            // captures parentCommand, so every instance it creates has that same parent.
            parentCommand.AddCommand("collectApplicationInfo|cai", app => new CollectApplicationInfoCommand(app, parentCommand));
        }
        #endregion

        protected override bool ExecuteCommand()
        {
            ExecuteCollectApplicationInfo();
            return true;
        }

        private void ExecuteCollectApplicationInfo()
        {
            StringObjectDictionary? applicationInfo = null;
            // A false return from TryCancellableOperation ends the method before applicationInfo,
            // which may still be null, is read.
            if (!TryCancellableOperation("Collecting application info...", (CancellationToken cancellationToken) =>
            {
                applicationInfo = DiagnosticsUtilities.CollectApplicationInfo();
            }))
                return;

            // The join lambda builds one flat key from a parent key and a child key, so "A" and
            // "B" become "A.B".
            var flattenedApplicationInfo = ((IDictionary<string, object>)applicationInfo!).Flatten((a, b) => a + "." + b);

            var result = flattenedApplicationInfo
                .ToDictionary(pair => pair.Key, pair => new ValueInfo(pair.Value));

            SetResultObject(result);
        }

    }
}
