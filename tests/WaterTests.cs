using UnityEngine;
using Xunit;

public class WaterTests : EngineTest
{
    [Fact]
    public void ACarEnteringTheWaterSplashesStopsTheCameraAndSoundsThenGameOver()
    {
        CollisiionDetection water = Make<CollisiionDetection>("Water");
        water.WaterSplash = (GameObject)Resources.Load("WaterSplash", typeof(GameObject));
        water.GameOverDialog = Make("GameOverDialog", null, false);
        water.mainCamera = Make("Main Camera");
        SmoothFollow follow = water.mainCamera.AddComponent<SmoothFollow>();
        AudioSource[] sounds = { water.mainCamera.AddComponent<AudioSource>(), Make<AudioSource>("BusReverseSound") };
        foreach (AudioSource s in sounds) s.Play();
        Make("playerdot");
        Collider car = Make<Collider>("Car");
        car.tag = "Car";
        car.transform.position = new Vector3(4, -1, 9);

        water.SendMessage("OnTriggerEnter", car);
        Assert.Equal(new Vector3(4, -1, 9), GameObject.Find("WaterSplash(Clone)").transform.position);
        Assert.False(follow.enabled || sounds[0].isPlaying || sounds[1].isPlaying);
        Assert.Null(GameObject.Find("playerdot"));
        Engine.Run(1.95f);
        Assert.False(water.GameOverDialog.activeSelf);
        Engine.Run(0.1f);
        Assert.True(water.GameOverDialog.activeSelf);
        Assert.DoesNotContain("Error", console.ToString());
    }
}
