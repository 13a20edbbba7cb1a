using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : Play
{
    [Fact]
    public void LaunchLogsTheSplashAndOpensHomeWithQualityByMemory()
    {
        Launch();
        Assert.Contains("GameLaunch:Splash", Log.ToString());
        Assert.Equal(1, Host.ActiveScene);
        Assert.NotNull(Tagged(Tags.MainMenu));
        string expected = SystemInfo.systemMemorySize < 1500 ? "Fastest" : "Fantastic";
        Assert.Equal(expected, QualitySettings.names[QualitySettings.GetQualityLevel()]);
    }
}
