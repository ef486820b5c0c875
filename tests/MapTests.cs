/*
 * Drives the map-select scene and the loading scene through the test host. The saved medal count
 * is expected to pick the opening map, light that many stars and show the total out of 30. Moving
 * between maps has a short cooldown, and starting a map without enough medals shows a tip for
 * about one and a half seconds. An allowed start passes the chosen map on to the loading scene,
 * which grows its bar for two seconds and then loads the battle scene.
 */
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
    Map OpenMap(int medals)
    {
        // The medal count has to be in PlayerPrefs before scene 3 loads, because the map reads it
        // as it starts; the Step lets that start code run.
        PlayerPrefs.SetInt("playmedal", medals);
        Host.LoadLevel(3);
        Host.Step();
        return Find("Map").GetComponent<Map>();
    }

    [Fact]
    public void TheMapOpensWhereTheMedalsAllowAndStartsOnlyWithEnoughMedals()
    {
        Map map = OpenMap(7);
        Assert.Equal(1, map.currentmap);
        Assert.Equal("7/30", map.play_medal.text);
        Assert.True(map.stars[6].activeSelf);
        Assert.False(map.stars[7].activeSelf);
        Assert.True(map.map_point[1].activeSelf);

        Press(map.gameObject, "nextMap");
        // The second press falls inside the cooldown and is ignored, so two presses move only from
        // map 1 to map 2; after 1.5 seconds a third press is accepted.
        Press(map.gameObject, "nextMap");
        Assert.Equal(2, map.currentmap);
        Host.Run(1.5f);
        Press(map.gameObject, "nextMap");
        Assert.Equal(3, map.currentmap);
        Press(map.gameObject, "gameStart");
        Assert.True(map.tips.activeSelf);
        Assert.Equal("9", map.Mapmedal.text);
        // The tip still shows at 1.4 seconds and is gone by 1.6 seconds. The lock also showed "9"
        // as the medals map 3 needs, against the 7 the player has.
        Host.Run(1.4f);
        Assert.True(map.tips.activeSelf);
        Host.Run(0.2f);
        Assert.False(map.tips.activeSelf);

        Press(map.gameObject, "preMap");
        Host.Step();
        Press(map.gameObject, "gameStart");
        Host.Step();
        Assert.Equal("LoadUI", Application.loadedLevelName);
        Assert.Equal(2, UIManager.currentmap);
        Assert.Equal(2, PlayerPrefs.GetInt("currentMaps"));
    }

    [Fact]
    public void FewerThanThreeMedalsOpenTheFirstMapAndBackReturnsToTheGarage()
    {
        Map map = OpenMap(2);
        Assert.Equal(0, map.currentmap);
        Assert.False(map.mapButton[0].activeSelf);
        Press(map.gameObject, "back");
        Host.Step();
        Assert.Equal("UI", Application.loadedLevelName);
    }

    [Fact]
    public void TheLoadingBarGrowsAndTheChosenLevelLoadsAfterTwoSeconds()
    {
        UIManager.currentmap = 2;
        Host.LoadLevel(14);
        UISprite bar = Find("Load").GetComponent<Load>().loadSlide;
        Host.Run(1f, 0.02f);
        // One second into the two-second load, the bar is expected to be about half its length,
        // near 500.
        Assert.InRange(bar.width, 480, 520);
        Host.Run(1.2f, 0.02f);
        Assert.Equal(14, Application.loadedLevel);
        Host.Run(0.2f, 0.02f);
        // Scene 14 stays loaded until after two seconds. The map stored before loading, currentmap
        // 2, is then expected to open scene 6.
        Assert.Equal(6, Application.loadedLevel);
    }
}
