/*
 * Describes what a routing target reports back after checking or executing a command. The
 * UICommandResult tells the router whether to continue, and an optional target suggestion can name
 * where routing should go next. Two shared static instances cover the plain continue and processed
 * cases. They are the same objects for every caller, so setting a property on one is seen by all
 * users.
 */
#pragma warning disable

#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using BriviNex.BaseLib.Diagnostics.Contracts;
using BriviNex.BaseLib.Testing;

#endregion

namespace BriviNex.BaseLib.Forms.CommandRouting.Runtime
{
    [ComVisible(false)]
    [SuppressMessage("BriviNex.Design", "CX1006:SingleCtorCallingBase")]
    [Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.50.405.1, Culture=neutral, PublicKeyToken=6faddca41dacb409")]
    public class UICommandResultInformation
    {
        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        [NotNull]
        public static readonly UICommandResultInformation ContinueRouting = new UICommandResultInformation(UICommandResult.ContinueRouting);

        [SuppressMessage("BriviNex.Contracts", "CX5103:FieldNotNullInvariant")]
        [NotNull]
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes")]
        public static readonly UICommandResultInformation WasProcessed = new UICommandResultInformation(UICommandResult.WasProcessed);

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UICommandResultInformation()
        {
            // A freshly constructed result lets routing go on unless the target changes it.
            CommandResult = UICommandResult.ContinueRouting;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public UICommandResultInformation(UICommandResult commandResult)
        {
            CommandResult = commandResult;
        }

        public UICommandResult CommandResult { get; set; }

        [CanBeNull]
        public IUICommandRoutingTarget ContinueTargetSuggestion { get; set; }

        [ContractInvariantMethod]
        [UsedImplicitly]
        private static void ClassInvariant()
        {
        }
    }
}
