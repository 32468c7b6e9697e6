/*
 * Reuses GetPropertyCommand's property-path lookup under the name "get", but reads the path from
 * the parent command's Target object rather than from the parent command itself.
 */
using JetBrains.Annotations;
using McMaster.Extensions.CommandLineUtils;
using BriviNex.BaseLib.Diagnostics;

namespace BriviNex.CommandLine.Commands
{
    internal class GetCommand : GetPropertyCommand
    {
        protected GetCommand([NotNull] CommandLineApplication application, [NotNull] TargetObjectCommand parentCommand)
            : base(Always.PassThroughNonNull(application, nameof(application)), Always.PassThroughNonNull(parentCommand, nameof(parentCommand)))
        {
            application.Description = "Get target property and display its value";
        }

        public static void AddToParent([NotNull] TargetObjectCommand parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));

            parentCommand.AddCommand("get", (application) => new GetCommand(application, parentCommand));
        }

        protected override object GetTargetObject()
        {
            // The cast holds for instances made through AddToParent, which only accepts a
            // TargetObjectCommand parent.
            var parentCommand = (TargetObjectCommand)this.ParentCommand;
            return parentCommand.Target;
        }
    }
}
