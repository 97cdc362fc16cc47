using Xunit;

public class LoginSmokeTests
{
    [Fact]
    public void AccountLoginOpensTheLobby()
    {
        Flow.Login("smoke");
        Assert.True(Flow.Shows(Flow.Panels + "GameLobbyPanel", "uid:"));
    }
}
