using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Forms.CommandRouting.Runtime;

namespace BriviNex.BaseLib.Forms.CommandRouting.Extensions
{
    // ReSharper disable ClassNeverInstantiated.Local

    /// <summary>
    /// Nothing. Used just to get elements displayed in Conceptual View of the Class Designer.
    /// </summary>
    internal class NamespaceDoc
    {
    }

    // ReSharper restore ClassNeverInstantiated.Local


    /// <summary>
    /// Contains extension methods for <see cref="UICommandTarget"/> class.
    /// </summary>
    [ComVisible(false)]
    public static class UICommandTargetExtension
    {
        /// <summary>
        /// Adds command event handlers to this <see cref="UICommandTarget"/> object.
        /// </summary>
        /// <param name="commandTarget">The command target object for this method.</param>
        /// <param name="onExecuteCommand">A delegate that is associated with the ExecuteCommand event.</param>
        /// <param name="onCheckCommandEnabled">A delegate that is associated with the CheckCommandEnabled event.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static Tuple<EventHandler<UIExecuteCommandEventArgs>, EventHandler<UICheckCommandEnabledEventArgs>>
            AddCommandHandlers([NotNull] this UICommandTarget commandTarget,
                [NotNull] EventHandler<UIExecuteCommandEventArgs> onExecuteCommand,
                [NotNull] EventHandler<UICheckCommandEnabledEventArgs> onCheckCommandEnabled)
        {
            ContractUtils.RequiresNotNull(commandTarget, nameof(commandTarget));
            ContractUtils.RequiresNotNull(onExecuteCommand, nameof(onExecuteCommand));
            ContractUtils.RequiresNotNull(onCheckCommandEnabled, nameof(onCheckCommandEnabled));
            ContractUtils.EnsuresNotNullResult<Tuple<EventHandler<UIExecuteCommandEventArgs>,
                EventHandler<UICheckCommandEnabledEventArgs>>>();

            // Both handlers go onto the router, not onto the target, so they stay attached for as
            // long as the router lives. The returned tuple is the only handle for removing them
            // again through UndefineCommand.
            commandTarget.ExecuteCommand += onExecuteCommand;
            commandTarget.CheckCommandEnabled += onCheckCommandEnabled;

            // The same delegate instances that were subscribed are returned, because removing an
            // event handler needs the identical delegate; a newly built lambda would not match and
            // would stay attached.
            return Tuple.Create(onExecuteCommand, onCheckCommandEnabled);
        }


        /// <summary>
        /// Adds this <see cref="UICommandTarget"/> object as a source for a specified
        /// <see cref="P:System.Windows.Forms.ToolStrip"/> object.
        /// </summary>
        /// <param name="commandTarget">The command target object for this method.</param>
        /// <param name="toolStrip">The ToolStrip object to which this command target object will be added
        /// as a source.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        public static void AddSourceToolStrip([NotNull] this UICommandTarget commandTarget,
            [NotNull] ToolStrip toolStrip)
        {
            ContractUtils.RequiresNotNull(commandTarget, nameof(commandTarget));
            ContractUtils.RequiresNotNull(toolStrip, nameof(toolStrip));

            // The lambda captures both the target and the tool strip, so the router keeps the tool
            // strip alive for as long as the subscription lasts. Nothing returned here allows it
            // to be removed later.
            // An item stands for the command named by its string Tag: clicking it executes the command, and its
            // Enabled state follows the command whenever the target updates its user interface.
            foreach (ToolStripItem item in toolStrip.Items)
            {
                if (!(item.Tag is string commandName))
                    continue;
                item.Click += (sender, args) => commandTarget.Router?.ExecuteCommand(new UICommand(commandName));
            }
            commandTarget.UpdateUI += (sender, args) =>
            {
                foreach (ToolStripItem item in toolStrip.Items)
                    if (item.Tag is string commandName)
                        item.Enabled = commandTarget.Router?.IsCommandEnabled(new UICommand(commandName)) == true;
            };
        }


        /// <summary>
        /// Defines a command.
        /// </summary>
        /// <param name="commandTarget">The command target object for this method.</param>
        /// <param name="command">The command, defined by the value of <see cref="UICommand" /> specifying
        /// which command is to be serviced by the handler.</param>
        /// <param name="executeAction">A delegate that should be executed when the 
        /// <see cref="UICommandRouter.ExecuteCommand" /> event is handled.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static Tuple<EventHandler<UIExecuteCommandEventArgs>, EventHandler<UICheckCommandEnabledEventArgs>>
            DefineCommand([NotNull] this UICommandTarget commandTarget,
                [NotNull] UICommand command, [NotNull] Action executeAction)
        {
            ContractUtils.RequiresNotNull(commandTarget, nameof(commandTarget));
            ContractUtils.RequiresNotNull(command, nameof(command));
            ContractUtils.RequiresNotNull(executeAction, nameof(executeAction));
            ContractUtils.EnsuresNotNullResult<Tuple<EventHandler<UIExecuteCommandEventArgs>,
                EventHandler<UICheckCommandEnabledEventArgs>>>();

            // A command defined without a check delegate always reports itself enabled.
            return commandTarget.DefineCommand(command, executeAction, () => true);
        }
        
        
        /// <summary>
        /// Defines a command.
        /// </summary>
        /// <param name="commandTarget">The command target object for this method.</param>
        /// <param name="command">The command, defined by the value of <see cref="UICommand" /> specifying
        /// which command is to be serviced by the handler.</param>
        /// <param name="executeAction">A delegate that should be executed when the 
        /// <see cref="UICommandRouter.ExecuteCommand" /> event is handled.</param>
        /// <param name="checkEnabledFunction">A delegate that should be executed when the 
        /// <see cref="UICommandRouter.CheckCommandEnabled" /> event is handled.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static Tuple<EventHandler<UIExecuteCommandEventArgs>, EventHandler<UICheckCommandEnabledEventArgs>>
            DefineCommand([NotNull] this UICommandTarget commandTarget,
                [NotNull] UICommand command, [NotNull] Action executeAction, [NotNull] Func<bool> checkEnabledFunction)
        {
            ContractUtils.RequiresNotNull(commandTarget, nameof(commandTarget));
            ContractUtils.RequiresNotNull(command, nameof(command));
            ContractUtils.RequiresNotNull(executeAction, nameof(executeAction));
            ContractUtils.RequiresNotNull(checkEnabledFunction, nameof(checkEnabledFunction));
            ContractUtils.EnsuresNotNullResult<Tuple<EventHandler<UIExecuteCommandEventArgs>,
                EventHandler<UICheckCommandEnabledEventArgs>>>();

            // Every execute handler on the router sees every command, so each one filters on its
            // own command and leaves the arguments untouched for any other command.
            EventHandler<UIExecuteCommandEventArgs> onExecuteCommand = (sender, args) =>
            {
                // The comparison uses the == operator of UICommand, so which commands count as the
                // same depends on how that type defines equality.
                if (args.Command == command)
                {
                    executeAction();
                    // The result is marked only after the action returns, so an action that throws
                    // leaves the command unprocessed.
                    args.CommandResult = UICommandResult.WasProcessed;
                }
            };

            // Defining the same command twice leaves two pairs of handlers on the router, and both
            // of them answer this check.
            EventHandler<UICheckCommandEnabledEventArgs> onCheckCommandEnabled = (sender, args) =>
            {
                if (args.Command == command)
                {
                    args.IsEnabled = checkEnabledFunction();
                    args.CommandResult = UICommandResult.WasProcessed;
                }
            };

            // Execute is subscribed before the enabled check. The pair is returned in that same
            // order, and UndefineCommand relies on Item1 and Item2 matching that order.
            commandTarget.ExecuteCommand += onExecuteCommand;
            commandTarget.CheckCommandEnabled += onCheckCommandEnabled;

            return Tuple.Create(onExecuteCommand, onCheckCommandEnabled);
        }


        /// <summary>
        /// Defines a command which carries specified data.
        /// </summary>
        /// <typeparam name="TData">Data type.</typeparam>
        /// <param name="commandTarget"></param>
        /// <param name="command">The command, defined by the value of <see cref="UICommand" />
        /// specifying which command is to be serviced by the handler.</param>
        /// <param name="executeAction">A delegate that should be executed when the 
        /// <see cref="UICommandRouter.ExecuteCommand" /> event is handled.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static Tuple<EventHandler<UIExecuteCommandEventArgs>, EventHandler<UICheckCommandEnabledEventArgs>>
            DefineCommand<TData>(
                [NotNull] this UICommandTarget commandTarget, [NotNull] UICommand command,
                [NotNull] Action<TData> executeAction)
        {
            ContractUtils.RequiresNotNull(commandTarget, nameof(commandTarget));
            ContractUtils.RequiresNotNull(command, nameof(command));
            ContractUtils.RequiresNotNull(executeAction, nameof(executeAction));
            ContractUtils.EnsuresNotNullResult<Tuple<EventHandler<UIExecuteCommandEventArgs>,
                EventHandler<UICheckCommandEnabledEventArgs>>>();

            // Without a check delegate the command is always enabled and carries default(TData).
            // For a reference type that default is null, and for an int it is 0.
            return commandTarget.DefineCommand(command, executeAction, () => Tuple.Create(true, default(TData)));
        }


        /// <summary>
        /// Defines a command which carries specified data.
        /// </summary>
        /// <typeparam name="TData">Data type.</typeparam>
        /// <param name="commandTarget"></param>
        /// <param name="command">The command, defined by the value of <see cref="UICommand" />
        /// specifying which command is to be serviced by the handler.</param>
        /// <param name="executeAction">A delegate that should be executed when the 
        /// <see cref="UICommandRouter.ExecuteCommand" /> event is handled.</param>
        /// <param name="checkEnabledFunction">A delegate that should be executed when the 
        /// <see cref="UICommandRouter.CheckCommandEnabled" /> event is handled.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static Tuple<EventHandler<UIExecuteCommandEventArgs>, EventHandler<UICheckCommandEnabledEventArgs>>
            DefineCommand<TData>([NotNull] this UICommandTarget commandTarget, [NotNull] UICommand command,
                [NotNull] Action<TData> executeAction,
                [NotNull] Func<Tuple<bool, TData>> checkEnabledFunction)
        {
            ContractUtils.RequiresNotNull(commandTarget, nameof(commandTarget));
            ContractUtils.RequiresNotNull(command, nameof(command));
            ContractUtils.RequiresNotNull(executeAction, nameof(executeAction));
            ContractUtils.RequiresNotNull(checkEnabledFunction, nameof(checkEnabledFunction));
            ContractUtils.EnsuresNotNullResult<Tuple<EventHandler<UIExecuteCommandEventArgs>,
                EventHandler<UICheckCommandEnabledEventArgs>>>();

            EventHandler<UIExecuteCommandEventArgs> onExecuteCommand = (sender, args) =>
            {
                if (args.Command == command)
                {
                    // The data passed to the action comes from the command's event arguments.
                    // During the enabled check, the check delegate's second item is stored into
                    // the same kind of arguments.
                    executeAction(args.CommandEventArgs.GetTypedData<TData>());
                    args.CommandResult = UICommandResult.WasProcessed;
                }
            };

            // This overload subscribes through AddCommandHandlers, so the pair returned here is
            // the one that must later be handed to UndefineCommand.
            return commandTarget.AddCommandHandlers(onExecuteCommand, (sender, args) =>
            {
                if (args.Command == command)
                {
                    // The check delegate is called once and both items are taken from that single
                    // result, so the enabled flag and the data always come from the same call.
                    var result = checkEnabledFunction();
                    args.IsEnabled = result.Item1;
                    // Whatever the check returns is stored, including a default or null value, so
                    // a later execute reads exactly what the last check left behind.
                    if (args.CommandEventArgs.Data is Wrapper<object> wrapper)
                        wrapper.Wrapped = result.Item2;
                    args.CommandResult = UICommandResult.WasProcessed;
                }
            });
        }


        /// <summary>
        /// Defines a command using a function.
        /// </summary>
        /// <param name="commandTarget"></param>
        /// <param name="command">The command, defined by the value of <see cref="UICommand" /> specifying
        /// which command is to be serviced by the handler.</param>
        /// <param name="executeFunction">A delegate that should be executed when the 
        /// <see cref="UICommandRouter.ExecuteCommand" /> event is handled.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static Tuple<EventHandler<UIExecuteCommandEventArgs>, EventHandler<UICheckCommandEnabledEventArgs>>
            DefineConditionalCommand([NotNull] this UICommandTarget commandTarget,
                [NotNull] UICommand command, [NotNull] Func<bool> executeFunction)
        {
            ContractUtils.RequiresNotNull(commandTarget, nameof(commandTarget));
            ContractUtils.RequiresNotNull(command, nameof(command));
            ContractUtils.RequiresNotNull(executeFunction, nameof(executeFunction));
            ContractUtils.EnsuresNotNullResult<Tuple<EventHandler<UIExecuteCommandEventArgs>,
                EventHandler<UICheckCommandEnabledEventArgs>>>();

            // Without a check delegate the conditional command is always enabled; only its execute
            // result decides whether it counts as processed.
            return commandTarget.DefineConditionalCommand(command, executeFunction, () => true);
        }


        /// <summary>
        /// Defines a command using a function.
        /// </summary>
        /// <param name="commandTarget"></param>
        /// <param name="command">The command, defined by the value of <see cref="UICommand" /> specifying
        /// which command is to be serviced by the handler.</param>
        /// <param name="executeFunction">A delegate that should be executed when the 
        /// <see cref="UICommandRouter.ExecuteCommand" /> event is handled.</param>
        /// <param name="checkEnabledFunction">A delegate that should be executed when the 
        /// <see cref="UICommandRouter.CheckCommandEnabled" /> event is handled.</param>
        /// <returns></returns>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        [NotNull]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        public static Tuple<EventHandler<UIExecuteCommandEventArgs>, EventHandler<UICheckCommandEnabledEventArgs>>
            DefineConditionalCommand([NotNull] this UICommandTarget commandTarget,
                [NotNull] UICommand command, [NotNull] Func<bool> executeFunction, [NotNull] Func<bool> checkEnabledFunction)
        {
            ContractUtils.RequiresNotNull(commandTarget, nameof(commandTarget));
            ContractUtils.RequiresNotNull(command, nameof(command));
            ContractUtils.RequiresNotNull(executeFunction, nameof(executeFunction));
            ContractUtils.RequiresNotNull(checkEnabledFunction, nameof(checkEnabledFunction));
            ContractUtils.EnsuresNotNullResult<Tuple<EventHandler<UIExecuteCommandEventArgs>,
                EventHandler<UICheckCommandEnabledEventArgs>>>();

            EventHandler<UIExecuteCommandEventArgs> onExecuteCommand = (sender, args) =>
            {
                // The && means executeFunction runs only for a matching command. A false return
                // leaves the result unset, so the command is treated as not processed even though
                // the function ran.
                if ((args.Command == command) && executeFunction())
                {
                    args.CommandResult = UICommandResult.WasProcessed;
                }
            };

            EventHandler<UICheckCommandEnabledEventArgs> onCheckCommandEnabled = (sender, args) =>
            {
                if (args.Command == command)
                {
                    args.IsEnabled = checkEnabledFunction();
                    args.CommandResult = UICommandResult.WasProcessed;
                }
            };

            commandTarget.ExecuteCommand += onExecuteCommand;
            commandTarget.CheckCommandEnabled += onCheckCommandEnabled;

            return Tuple.Create(onExecuteCommand, onCheckCommandEnabled);
        }


        /// <summary>
        /// Undefines a command. All its handlers are removed from specified
        /// <see cref="UICommandTarget" /> object.
        /// </summary>
        /// <param name="commandTarget">The command target object for this method.</param>
        /// <param name="commandTuple">A tuple defining the command and its handlers.</param>
        [SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Undefine")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public static void UndefineCommand([NotNull] this UICommandTarget commandTarget,
            [NotNull] Tuple<EventHandler<UIExecuteCommandEventArgs>, EventHandler<UICheckCommandEnabledEventArgs>> commandTuple)
        {
            ContractUtils.RequiresNotNull(commandTarget, nameof(commandTarget));
            ContractUtils.RequiresNotNull(commandTuple, nameof(commandTuple));

            // Removal works only when the delegates are the very instances returned by a Define or
            // Add call. Removing a delegate that was never subscribed changes nothing, and
            // removing the same tuple twice has no further effect.
            commandTarget.ExecuteCommand -= commandTuple.Item1;
            commandTarget.CheckCommandEnabled -= commandTuple.Item2;
        }


        /// <summary>
        /// Recursively treats drop-down items in specified collection.
        /// </summary>
        /// <param name="commandTarget"></param>
        /// <param name="toolStripItemCollection">A tool-strip collection in which drop-down items will
        /// be recursively treated.</param>
        private static void TreatDropDownItems(
            [NotNull] this UICommandTarget commandTarget, [NotNull] ToolStripItemCollection toolStripItemCollection)
        {
            ContractUtils.RequiresNotNull(commandTarget, nameof(commandTarget));
            // The arguments are checked, but the collection is not walked yet and nothing is
            // changed.
            ContractUtils.RequiresNotNull(toolStripItemCollection, nameof(toolStripItemCollection));
        }
    }
}
