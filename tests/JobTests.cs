using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as a fresh install would: nothing saved and time running.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static GameObject Bike => VehicleManager.SelectedCar;
}

public class JobTests : SceneTest
{
    [Fact]
    public void Job09_FinishCompletesTheLevel()
    {
        Scenes.StartLevel(1, 0);
        Scenes.Run(1);
        var game = Find<GamePlayScript>();
        int interstitials = GoogleMobileAdsDemoScript.shown;
        Scenes.Enter("Finish");
        Assert.True(GameObject.Find("winerSoundEffect").GetComponent<AudioSource>().isPlaying);
        Assert.True(GameObject.Find("FinishEffect").activeSelf);
        Assert.True(Bike.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal("500", game.CashText.text);
        Assert.Equal(500, PlayerPrefs.GetInt("Cash"));
        Assert.Equal(2, PlayerPrefs.GetInt("T_Levels"));
        Assert.True(game.RateDialouge.activeSelf);
        Scenes.Run(2);
        Assert.Equal(interstitials + 1, GoogleMobileAdsDemoScript.shown);
        Assert.False(game.CompleteDialog.activeSelf);
        Scenes.Run(1);
        Assert.True(game.CompleteDialog.activeSelf);
        Assert.False(Bike.activeSelf);
    }

    [Fact]
    public void Job17_QualityButtonsSetTheLevelAndColourTheirOwnButton()
    {
        var settings = new GameObject("Settings").AddComponent<SettingScript>();
        settings.fast = new GameObject("fast").AddComponent<Image>();
        settings.go = new GameObject("go").AddComponent<Image>();
        settings.fn = new GameObject("fn").AddComponent<Image>();

        settings.FastestQUA();
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(new[] { Color.green, Color.gray, Color.gray }, new[] { settings.fast.color, settings.go.color, settings.fn.color });
        settings.GoodQUA();
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal(new[] { Color.gray, Color.green, Color.gray }, new[] { settings.fast.color, settings.go.color, settings.fn.color });
        settings.FantasticQUA();
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Equal(new[] { Color.gray, Color.gray, Color.green }, new[] { settings.fast.color, settings.go.color, settings.fn.color });
    }
}
