using System;

using BriviNex.BaseLib.Utilities.Internal;
using BriviNex.CommandLine.Commands;

namespace BriviNex.CommandLine
{
    /// <summary>
    /// Provides methods that return stock command parameters.
    /// </summary>
    public static class StockParameters
    {
        /// <summary>
        /// Adds Clark-notation parameter and returns a corresponding object.
        /// </summary>
        public static CommandParameter ClarkNotation(CommandBase commandBase)
        {
            return commandBase.AddParameter("clarkNotation", "[{<url>}]<name>");
        }

        /// <summary>
        /// Adds ConsoleColor parameter and returns a corresponding object.
        /// </summary>
        public static CommandParameter ConsoleColor(CommandBase commandBase)
        {
            return commandBase.AddParameter("consoleColor", EnumUtilities.NameChoiceSyntaxString(typeof(System.ConsoleColor)));
        }

        /// <summary>
        /// Adds Format parameter and returns a corresponding object.
        /// </summary>
        public static CommandParameter FormatParameter(CommandBase commandBase)
        {
            return commandBase.AddParameter("format", "<string>");
        }

        /// <summary>
        /// Adds key=typed-value pair and returns a corresponding object.
        /// </summary>
        public static CommandParameter KeyTypedValuePair(CommandBase commandBase)
        {
            // This also registers typedValue, and through it typeCode, on the same command, so one
            // call adds three parameters.
            return commandBase.AddParameter("key-typedValue-pair", "<name>=" + TypedValue(commandBase));
        }

        /// <summary>
        /// Adds treeTraversalType parameter and returns a corresponding object.
        /// </summary>
        public static CommandParameter TreeTraversalType(CommandBase commandBase)
        {
            return commandBase.AddParameter("treeTraversalType", EnumUtilities.NameChoiceSyntaxString(typeof(BriviNex.BaseLib.Graphs.TreeTraversalType)));
        }

        /// <summary>
        /// Adds "type-code" parameter and returns a corresponding object.
        /// </summary>
        public static CommandParameter TypeCode(CommandBase commandBase)
        {
            return commandBase.AddParameter("typeCode", EnumUtilities.NameChoiceSyntaxString(typeof(System.TypeCode)));
        }

        /// <summary>
        /// Adds Typed-value parameter and returns a corresponding object.
        /// </summary>
        public static CommandParameter TypedValue(CommandBase commandBase)
        {
            // The TypeCode parameter object is concatenated through ToString, which yields
            // "<typeCode>" inside the brackets.
            return commandBase.AddParameter("typedValue", "[" + TypeCode(commandBase) + "]<value>");
        }

        /// <summary>
        /// Adds "userInfo" parameter and returns a corresponding object.
        /// </summary>
        public static CommandParameter UserInfo(CommandBase commandBase)
        {
            return commandBase.AddParameter("userInfo", "<string>[:<string>]");
        }

        /// <summary>
        /// Adds viewSequence parameter, viewSequenceType parameter and format parameter, and
        /// returns a corresponding parameter.
        /// </summary>
        public static CommandParameter ViewSequence(CommandBase commandBase)
        {
            // This registers viewSequenceType and format as side effects. Calling two specifier
            // methods on one command adds format twice, and whether AddParameter accepts a
            // duplicate name is decided by CommandBase.
            return commandBase.AddParameter("viewSequenceSpecifier",
                "[" + ViewSequenceType(commandBase) + "]" +
                "[:" + FormatParameter(commandBase) + "]");
        }

        /// <summary>
        /// Adds viewTree parameter, viewTreeType parameter and format parameter, and
        /// returns a corresponding parameter.
        /// </summary>
        public static CommandParameter ViewTreeSpecifier(CommandBase commandBase)
        {
            // This registers viewTreeType and format as side effects. The resulting syntax reads
            // "[<viewTreeType>][:<format>]".
            return commandBase.AddParameter("viewTreeSpecifier",
                "[" + ViewTreeType(commandBase) + "]" +
                "[:" + FormatParameter(commandBase) + "]");
        }

        /// <summary>
        /// Adds viewSequenceType parameter and returns a corresponding object.
        /// </summary>
        public static CommandParameter ViewSequenceType(CommandBase commandBase)
        {
            return commandBase.AddParameter("viewSequenceType", EnumUtilities.NameChoiceSyntaxString(typeof(ViewSequenceType)));
        }

        /// <summary>
        /// Adds viewTreeType parameter and returns a corresponding object.
        /// </summary>
        public static CommandParameter ViewTreeType(CommandBase commandBase)
        {
            return commandBase.AddParameter("viewTreeType", EnumUtilities.NameChoiceSyntaxString(typeof(ViewTreeType)));
        }

        /// <summary>
        /// Adds viewValue parameter, viewValueType parameter and format parameter, and
        /// returns a corresponding parameter.
        /// </summary>
        public static CommandParameter ViewValueSpecifier(CommandBase commandBase)
        {
            // This registers viewValueType and format as side effects, in the same way as the
            // other specifier methods.
            return commandBase.AddParameter("viewValueSpecifier",
                "[" + ViewValueType(commandBase) + "]" +
                "[:" + FormatParameter(commandBase) + "]");
        }

        /// <summary>
        /// Adds viewValueType parameter and returns a corresponding object.
        /// </summary>
        public static CommandParameter ViewValueType(CommandBase commandBase)
        {
            return commandBase.AddParameter("viewValueType", EnumUtilities.NameChoiceSyntaxString(typeof(ViewValueType)));
        }

        /// <summary>
        /// Adds XML qualified name parameter and returns a corresponding object.
        /// </summary>
        public static CommandParameter XmlQualifiedName(CommandBase commandBase)
        {
            return commandBase.AddParameter("xmlQualifiedName", "[<ns>:]<name>");
        }
    }
}
