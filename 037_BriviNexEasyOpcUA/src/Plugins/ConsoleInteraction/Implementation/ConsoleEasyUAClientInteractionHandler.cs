/*
 * Handles user interaction on the text console. The domain-mismatch and certificate prompts print
 * a highlighted caption, a coloured warning and details, and every yes/no answer then goes through
 * AskYesNo. AskYesNo polls the keyboard until Y, N or Enter is pressed or the timeout passes, and
 * in the other cases falls back to the supplied default. One lock object keeps the lines of one
 * prompt from interleaving with another's. Because C# locks are reentrant, AskYesNo can take the
 * lock again while its caller already holds it. Colours are applied only when ColorizeOutput is
 * set in the plugin parameters.
 */
using System;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;
using BriviNex.BaseLib.Console;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Security.Cryptography.X509Certificates.Extensions;
using BriviNex.BaseLib.Threading;
using BriviNex.EasyOpc.UA.Interaction;

namespace BriviNex.EasyOpc.UA.Plugins.ConsoleInteraction.Implementation
{
    internal class ConsoleEasyUAClientInteractionHandler : IEasyUAClientInteractionHandler
    {
        /// <summary>
        /// This colour is for the question line written by AskYesNo; WarningForegroundColor colours
        /// the warning sentence of each prompt.
        /// </summary>
        public const ConsoleColor PromptForegroundColor = ConsoleColor.Cyan;
        public const ConsoleColor WarningForegroundColor = ConsoleColor.Yellow;

        [NotNull]
        private readonly UAConsoleInteractionPluginParameters _parameters;

        /// <summary>
        /// This lock serializes the console writes and key reads of concurrent prompts, so a key
        /// press is read by the prompt that asked for it.
        /// </summary>
        [NotNull]
        private readonly object _serializeOutput = new object();

        // constructor
        public ConsoleEasyUAClientInteractionHandler([NotNull] UAConsoleInteractionPluginParameters parameters)
        {
            _parameters = parameters;
        }

        // method
        public override string ToString()
        {
            return "Console";
        }

        // interface IEasyUAClientInteractionHandler

        // method
        public bool CanInteract()
        {
            // Interaction is OK on a console.
            return Environment.UserInteractive;
        }

        // property
        public bool SilenceOtherConsole
        {
            get { return false; }
        }

        // property
        public bool SilenceOtherWindows
        {
            get { return true; }
        }

        // method
        public bool AllowEndpointDomain(string endpointUrl, string domains, X509Certificate2 serverCertificate,
            bool defaultReply, int millisecondsTimeout)
        {
            lock (_serializeOutput)
            {
                Console.WriteLine();
                // When ColorizeOutput is false, the using statement gets null, which C# allows and
                // simply disposes nothing. The caption is then printed in the current colours.
                // Otherwise the current background and foreground colours are passed in swapped
                // order.
                using (_parameters.ColorizeOutput
                    ? ConsoleUtilities.WithForegroundAndBackgroundColor(Console.BackgroundColor,
                        Console.ForegroundColor)
                    : null)
                {
                    Console.WriteLine("OPC-UA Endpoint Domain Mismatch");
                }

                using (_parameters.ColorizeOutput ? ConsoleUtilities.WithForegroundColor(WarningForegroundColor) : null)
                {
                    Console.WriteLine(
                        "The effective host name in endpoint URL returned by the server does not match any of the domain names in the server certificate.");
                }

                Console.WriteLine($"Endpoint URL as returned by the server: {endpointUrl}");
                Console.WriteLine(
                    $"The server certificate is for following domain names or IP addresses: {domains}");
                // The answer to this question is the method's result, and AskYesNo re-enters the
                // lock that is already held here.
                return AskYesNo(
                    "This may be an indication of a spoofing attempt. Do you want to allow the endpoint anyway?",
                    defaultReply, millisecondsTimeout);
            }
        }

        // method
        public bool CancelNotificationGroup(object cancellationGroup)
        {
            return true;
        }

        // method
        public Task GenericMessage(string message, int millisecondsTimeout)
        {
            Console.WriteLine(message);
            // This writes without taking the lock and returns an already finished task;
            // millisecondsTimeout is not used.
            return Task.FromResult(true);
        }

        // method
        public Task<bool> GenericYesNoQuestion(string question, bool defaultAnswer, int millisecondsTimeout)
        {
            // The prompt runs synchronously on the caller's thread and its answer is wrapped in a
            // completed task, so the caller blocks until a key is pressed or the timeout passes.
            return Task.FromResult(AskYesNo(question, defaultAnswer, millisecondsTimeout));
        }

        public bool AcceptCertificate(string caption, string endpointUriString, string validationErrorMessage,
            X509Certificate certificate, bool defaultAccept, int millisecondsTimeout, object cancellationGroup)
        {
            lock (_serializeOutput)
            {
                Console.WriteLine();
                using (_parameters.ColorizeOutput
                    ? ConsoleUtilities.WithForegroundAndBackgroundColor(Console.BackgroundColor,
                        Console.ForegroundColor)
                    : null)
                {
                    Console.WriteLine(caption);
                }

                using (_parameters.ColorizeOutput ? ConsoleUtilities.WithForegroundColor(WarningForegroundColor) : null)
                {
                    Console.WriteLine(
                        "The identity of the remote OPC UA server cannot be verified. Do you want to connect anyway?");
                }

                Console.WriteLine(
                    "The remote OPC UA server could not be authenticated due to problems with the certificate it provided. It may be unsafe to proceed.");
                Console.WriteLine("Information:");
                // The \r\n pairs split the text into endpoint, error and certificate parts before
                // IndentLines(2) is applied to the whole string.
                Console.WriteLine(string.Format(CultureInfo.CurrentCulture,
                        "Server endpoint: {0}\r\nValidation errors: {1}\r\n\r\n{2}", endpointUriString,
                        validationErrorMessage, certificate.GetOverviewString())
                    .IndentLines(2));
                return AskYesNo("Do you want to accept the certificate anyway?", defaultAccept, millisecondsTimeout);
            }
        }

        // method
        private bool AskYesNo([NotNull] string question, bool defaultAnswer, int millisecondsTimeout)
        {
            lock (_serializeOutput)
            {
                using (_parameters.ColorizeOutput ? ConsoleUtilities.WithForegroundColor(PromptForegroundColor) : null)
                {
                    // The capital letter shows the default that Enter or a timeout yields; for
                    // example, defaultAnswer true prints "[Y/n]: ".
                    Console.Write(question + " [" + (defaultAnswer ? "Y/n" : "y/N") + "]: ");
                }

                // The timeout is measured from this one starting point, so pressing keys other
                // than Y, N or Enter does not restart it.
                var startTickCount = Environment.TickCount;

                while (true)
                {
                    while (!Console.KeyAvailable)
                    {
                        if (TimePlus.IsIntervalOver(startTickCount, millisecondsTimeout))
                        {
                            Console.WriteLine();
                            return defaultAnswer;
                        }

                        // Polling every 100 ms instead of blocking in ReadKey lets the timeout be
                        // checked; a 5000 ms timeout means about 50 checks.
                        Thread.Sleep(100);
                    }

                    ConsoleKeyInfo consoleKeyInfo;
                    try
                    {
                        // Passing true keeps the key from being echoed; an accepted answer is
                        // echoed below by its key name instead.
                        consoleKeyInfo = Console.ReadKey(true);
                    }
                    catch
                    {
                        // A failure to read the key, such as when input is redirected, yields the
                        // default instead of an exception.
                        return defaultAnswer;
                    }

                    // Any other character falls out of the switch, and the outer loop waits for
                    // the next key.
                    switch (consoleKeyInfo.KeyChar)
                    {
                        // Enter accepts the default without writing a line end, so the cursor
                        // stays after the prompt.
                        case '\r':
                            return defaultAnswer;

                        case 'y':
                        case 'Y':
                            Console.WriteLine(consoleKeyInfo.Key);
                            return true;

                        case 'n':
                        case 'N':
                            Console.WriteLine(consoleKeyInfo.Key);
                            return false;
                    }
                }
            }
        }

        /// <summary>
        /// [UsedImplicitly] keeps analyzers from flagging this empty method, which nothing here
        /// calls.
        /// </summary>
        [UsedImplicitly]
        private void ObjectInvariant()
        {
        }
    }
}
