/*
 * Lists the configuration parts of the parent ConfigurationCommand's target under the name
 * "parts?|p?". ExecuteCommand fetches the parts collection and hands it to ShowParts. ShowParts
 * wraps each part in an ObjectInfo that exposes the value, its runtime type and the type's name,
 * then passes the sequence to OutputResult under the title "Configuration parts".
 */
using System;
using BriviNex.BaseLib.Diagnostics;
using BriviNex.BaseLib.Configuration.Abstract;
using McMaster.Extensions.CommandLineUtils;
using System.Collections.Generic;
using System.Linq;


namespace BriviNex.CommandLine.Commands.Plugins.Configuration
{

// ReSharper disable once InconsistentNaming

    public class PartsQCommand : CommonCommand
    {
        public PartsQCommand(CommandLineApplication application, CommandBase parentCommand)
            : base(application.PassThroughNonNull(nameof(application)), parentCommand,
                parentCommand.PassThroughNonNull(nameof(parentCommand)).ServiceProvider)
        {
            application.Description = "Show all configuration parts";
        }


        public static void AddToParent(CommandBase parentCommand)
        {
            Always.RequiresNotNull(parentCommand, nameof(parentCommand));

            parentCommand.AddCommand("parts?|p?", app => new PartsQCommand(app, parentCommand));
        }


        /// <summary>
        /// The cast requires the parent to be a ConfigurationCommand; true is returned after the
        /// output is written.
        /// </summary>
        protected override bool ExecuteCommand()
        {
            ConfigurationPartCollection configurationParts = ((ConfigurationCommand)ParentCommand).Target.ConfigurationParts;
            ShowParts(configurationParts);
            return true;
        }


        private void ShowParts(ConfigurationPartCollection configurationPartCollection)
        {
            // Select is lazy, so each part is wrapped only as OutputResult enumerates; an empty
            // collection gives an empty sequence.
            IEnumerable<ObjectInfo> result = configurationPartCollection
                .Select(o => new ObjectInfo(o));

            OutputResult(result, "Configuration parts");
        }


        private class ObjectInfo
        {
            public ObjectInfo(object? value)
            {
                Value = value;
            }


            /// <summary>
            /// A null Value gives a null Type and an empty Name; a string value gives "String".
            /// </summary>
            public string Name => Type?.Name ?? "";


            public Type? Type => Value?.GetType();


            public object? Value { get; }

        }
    }

}
