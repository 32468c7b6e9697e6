using System;
using System.IO;
using System.Text;
using McMaster.Extensions.CommandLineUtils;

namespace BriviNex.CommandLine.Start;

/// <summary>
/// The physical console, with an output writer of its own on each request. On Mono, McMaster.Extensions.CommandLineUtils
/// 2.3 pipes the help text through "less" whenever the application writes to the console's own writer, and fails to
/// start it; with writers of their own, the applications write the help text to the console directly.
/// </summary>
internal sealed class HelpConsole : IConsole
{
    private readonly IConsole _console = PhysicalConsole.Singleton;

    public event ConsoleCancelEventHandler CancelKeyPress
    {
        add => _console.CancelKeyPress += value;
        remove => _console.CancelKeyPress -= value;
    }

    public TextWriter Out => new ForwardingWriter(_console.Out);

    public TextWriter Error => _console.Error;

    public TextReader In => _console.In;

    public bool IsInputRedirected => _console.IsInputRedirected;

    public bool IsOutputRedirected => _console.IsOutputRedirected;

    public bool IsErrorRedirected => _console.IsErrorRedirected;

    public ConsoleColor ForegroundColor
    {
        get => _console.ForegroundColor;
        set => _console.ForegroundColor = value;
    }

    public ConsoleColor BackgroundColor
    {
        get => _console.BackgroundColor;
        set => _console.BackgroundColor = value;
    }

    public void ResetColor() => _console.ResetColor();

    private sealed class ForwardingWriter : TextWriter
    {
        private readonly TextWriter _writer;

        public ForwardingWriter(TextWriter writer) => _writer = writer;

        public override Encoding Encoding => _writer.Encoding;

        public override void Write(char value) => _writer.Write(value);

        public override void Write(string value) => _writer.Write(value);

        public override void WriteLine(string value) => _writer.WriteLine(value);

        public override void Flush() => _writer.Flush();
    }
}
