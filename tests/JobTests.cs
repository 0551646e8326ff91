using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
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
