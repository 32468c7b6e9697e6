/*
 * Extends the base console interaction plug-in so that the provider it creates also serves
 * IEasyUAClientServerInteraction with a console implementation.
 */
using BriviNex.BaseLib.Console;
using BriviNex.BaseLib.Console.Interaction.Internal;
using BriviNex.BaseLib.Plugins.ConsoleInteraction;
using BriviNex.BaseLib.Testing;
using BriviNex.EasyOpc.UA.Interaction;
using BriviNex.EasyOpc.UA.Plugins.ConsoleInteraction.Implementation;
using System.ComponentModel;
using System.Runtime.InteropServices;
namespace BriviNex.EasyOpc.UA.Plugins.ConsoleInteraction.Internal;

[Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.84.374.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
[ComVisible(false)]
[DisplayName("OPC-UA Console Interaction Plug-in")]
public class UAConsoleInteractionPlugin : ConsoleInteractionPlugin
{
    protected override ConsoleInteractionProvider CreateInteractionProvider(IRichConsole richConsole)
    {
        // The argument is checked before the base class builds the provider from it.
        richConsole.RequiresNotNull(nameof(richConsole));
        ConsoleInteractionProvider interactionProvider = base.CreateInteractionProvider(richConsole);
        // The service object receives this same provider, so its prompts use the console this
        // provider was created for.
        interactionProvider.AddService(typeof(IEasyUAClientServerInteraction),
            new ConsoleEasyUAClientServerInteraction(interactionProvider));
        return interactionProvider;
    }
}
