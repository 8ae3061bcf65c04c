/*
 * Runs Program.Main with no arguments and expects exit code 0, with all four named abilities among
 * those recorded as used.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void TheDefaultRunDefeatsTheBossAfterEachAbility()
    {
        Assert.Equal(0, Program.Main(new string[0]));
        Assert.Subset(Program.used, new System.Collections.Generic.HashSet<string> { "double dash", "feint", "blast", "wave" });
    }
}
