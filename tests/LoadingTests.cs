using UnityEngine;
using Xunit;

public class LoadingTests : EngineTest
{
    [Fact]
    public void EnableScriptLoadsTheNextSceneFourSecondsLater()
    {
        PlayerPrefs.SetString("NextScene", "Level3");
        GameObject loader = Make("Loader");
        loader.tag = "Loading";
        loader.AddComponent<LoadingScript>().enabled = false;
        loadAnimScript dots = Make<loadAnimScript>("Dots");
        dots.dots = new[] { Make("Dot1", null, false), Make("Dot2", null, false), Make("Dot3", null, false) };
        unCheckLoading panel = Make<unCheckLoading>("Panel");
        panel.load = Make("Load");

        Engine.Run(1);
        Assert.Equal("", Application.loadedLevelName);
        for (int i = 0; i < 4; i++) dots.runAnimation();
        Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(dots.dots, d => d.activeSelf));

        dots.enableScript();
        Engine.Run(3.9f);
        Assert.False(panel.load.activeSelf);
        Assert.Equal("", Application.loadedLevelName);
        Engine.Run(0.2f);
        Assert.Equal("Level3", Application.loadedLevelName);
    }
}
