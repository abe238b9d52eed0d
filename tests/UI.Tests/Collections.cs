using Xunit;

namespace UI.Tests
{
    /// <summary>The tests share the user configuration singleton and its filter, so they run one after another.</summary>
    [CollectionDefinition("UsersConfiguration", DisableParallelization = true)]
    public class UsersConfigurationCollection
    {
    }
}
