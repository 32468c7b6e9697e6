using System.Collections.Generic;
using BriviNex.BaseLib.Extensions.Internal;
using BriviNex.BaseLib.Text;
using BriviNex.BaseLib.Utilities.Internal;
using Xunit;
using Assert = Xunit.Assert;

namespace BriviNex.Tests.BaseLib
{
	public class TextTests
	{
		[Fact]
		public void Record_with_a_quote_inside_a_field_parses_back_to_the_same_fields()
		{
			var fields = new List<string> { "a\"b", "c" };
			string record = CsvFileUtilities.FormatRecord(fields);

			var exception = CsvFileUtilities.TryParseRecord(record, out List<string> fieldList);

			Assert.Null(exception);
			Assert.Equal(fields, fieldList);
		}

		[Fact]
		public void Empty_braces_parse_to_an_empty_typed_array()
		{
			Assert.Equal(new int[0], ObjectUtilities.ParseTypedValue(typeof(int[]), "{}", false, false));
			Assert.Equal(new string[0], ObjectUtilities.ParseTypedValue(typeof(string[]), "{}", false, false));
		}

		[Fact]
		public void Replace_finds_keys_whose_length_differs_from_their_replacement()
		{
			var replacements = new Dictionary<string, string> { { "&amp;", "&" }, { "<", "&lt;" } };

			Assert.Equal("a & b &lt; c", "a &amp; b < c".Replace(replacements));
		}
	}
}
