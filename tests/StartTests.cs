/*
 * Checks that an unknown screen name is named in the output and exits with code 2.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void UnknownScreenIsNamedAndRefused()
    {
        var (code, output) = ExampleRun.RunWith(null, null, "nowhere");
        Assert.Equal(2, code);
        Assert.Contains("Unknown screen 'nowhere'", output);
    }
}
