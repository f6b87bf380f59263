/*
 * Checks toString on a Dictionary: the generic type names as a header, one line per entry inside
 * braces, and only the braces when the dictionary is empty.
 */
using System.Collections.Generic;
using Extensions;
using Xunit;

public class DictionaryExtensionsTests
{
    [Fact]
    public void toStringWritesTypesAndOneLineAnEntry()
    {
        Dictionary<string, int> words = new Dictionary<string, int> { { "a", 2 }, { "b", 1 } };
        Assert.Equal("Dictionary<String, Int32>\n{\n 'a'  \t=> '2'\n 'b'  \t=> '1'\n}\n", words.toString());
        Assert.Equal("Dictionary<String, Int32>\n{\n}\n", new Dictionary<string, int>().toString());
    }
}
