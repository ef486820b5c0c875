/*
 * Saves changed progress through UIManager.SaveData. It then clears the host and registers the
 * scenes again, standing in for a new start, and expects the menu manager to read every saved
 * value back. A delete object is expected to wipe the saved progress, so GetData returns the
 * first-start defaults.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest
{
    [Fact]
    public void WhatOneRunSavesANewProcessReadsBackAndDeleteWipesIt()
    {
        MenuManager();
        // These are the values a fresh start gives: only the first tank unlocked, two shields, two
        // missiles and a set coin count.
        Assert.Equal(new[] { 1, 0, 0 }, UIManager.tank_lock);
        Assert.Equal(2, UIManager.shieldCount);
        Assert.Equal(2, UIManager.missileCount);
        Assert.Equal(82032038, UIManager.playCoins);

        UIManager.playCoins = 1234;
        UIManager.bloodLevel = 3;
        UIManager.tank_lock[2] = 1;
        UIManager.playerAttribute[1].ArmorLevel = 2;
        UIManager.levelStarNum[4] = 3;
        UIManager.guideClick = 1;
        UIManager.SaveData();
        // The in-memory values are cleared after saving, so the checks after reload can only pass
        // if the values come from PlayerPrefs.
        UIManager.playCoins = 0;
        UIManager.bloodLevel = 0;
        UIManager.tank_lock[2] = 0;
        UIManager.levelStarNum[4] = 0;

        Host.Clear();
        Scenes.Register();
        MenuManager();
        Assert.Equal(1234, UIManager.playCoins);
        Assert.Equal(3, UIManager.bloodLevel);
        Assert.Equal(1, UIManager.tank_lock[2]);
        Assert.Equal(2, UIManager.playerAttribute[1].ArmorLevel);
        Assert.Equal(3, UIManager.levelStarNum[4]);
        Assert.Equal(1, UIManager.guideClick);

        // Making a delete object wipes the stored progress, so GetData falls back to the same
        // defaults as the first start.
        Host.Build(() => Scenes.Make<delete>("delete"));
        UIManager.GetData();
        Assert.Equal(82032038, UIManager.playCoins);
        Assert.Equal(0, UIManager.bloodLevel);
        Assert.Equal(new[] { 1, 0, 0 }, UIManager.tank_lock);
        Assert.Equal(0, UIManager.guideClick);
    }
}
