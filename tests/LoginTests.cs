using System.Linq;
using UnityEngine;
using Xunit;

public class LoginTests
{
    [Fact]
    public void UdidLoginGoesThroughPassportAndGameServerToUpdate()
    {
        using (Game game = new Game().Start())
        {
            game.Act("OnClickUDIDLogin");

            Assert.Single(game.Requests("spp.php?do=LoginByUdid"));
            Assert.Contains(game.Requests("login.php?do=PassportLogin"), r => r.StartsWith("POST http://s1.game.example/") && r.Contains("LoginKey=k-10001"));
            Assert.Single(game.Requests("user.php?do=GetUserinfo"));
            Assert.Equal("update", Application.loadedLevelName);
        }
    }
}
