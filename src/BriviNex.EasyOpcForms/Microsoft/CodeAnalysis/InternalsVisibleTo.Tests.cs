// The dialog tests start the dialogs behind their licence checks, with the engine-level clients they hand to the
// browsing (the internal RunDialog overloads that take the clients).

using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("BriviNex.EasyOpcForms.Tests")]
