/*
 * COM-facing contract for the browse path parser: try-methods report failures as returned error
 * objects, and results travel through untyped object parameters, with TryParseRelative filling a
 * caller-supplied collection.
 */
using System;
using JetBrains.Annotations;
using BriviNex.BaseLib.Collections.Specialized;
using BriviNex.BaseLib.ComTypes;
using BriviNex.BaseLib.Text;

namespace BriviNex.BaseLib.Navigation.Parsing.ComTypes
{

public interface _BrowsePathParser
{
    string DisplayString { get; }

    Type GetType();

    bool IsAbsolute(string value);

    BrowsePath Parse(string value);

    StringCollection ParseRelative(string value);

    StringParsingError TryParse(string value, out object browsePath);

    StringParsingError TryParseRelative(string value, object stringCollection);
}

}
