using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    [Fact]
    public void TheStartPlaysLevelOneToAWin()
    {
        Assert.Equal(0, Program.Main());
        Assert.Equal(1, PlayerManager.killNum);
        Assert.Equal(UIManager.GameState.GameWin, UIManager.gameState);
        Assert.True(PlayerManager.playerTransform.position.z > 30);
        Assert.True(PlayerManager.playerHP < PlayerManager.playerMaxHP);
        Assert.True(NPCManager.SceneNpc[1] == null);
        Assert.Equal(1, PlayerPrefs.GetInt("firstClick"));
        Assert.Equal(82032038 + 10 + PlayerManager.combeCount * 20 + PlayerManager.playerGoldNum + 100, UIManager.playCoins);
        Assert.Equal(UIManager.playCoins, PlayerPrefs.GetInt("playcoins"));
    }

    [Fact]
    public void PlayWaitsForThePromptAndUnitsWaitForTheGuideTap()
    {
        Host.LoadLevel(4);
        GameObject enemy = Find("EnemyTank");
        Host.Run(3.9f, 0.02f);
        Assert.Equal(UIManager.GameState.Pause, UIManager.gameState);
        Assert.True(PlayerManager.playerTransform == null);
        Host.Run(0.2f, 0.02f);
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Assert.Equal(300f, PlayerManager.playerMaxHP);
        Assert.Equal(300f, PlayerManager.playerHP);

        enemy.transform.position = new Vector3(0, 0, 50);
        Host.Run(0.5f, 0.02f);
        Assert.Equal(enemy.transform, PlayerManager.playerTarget);
        Assert.False(UIManager.canRun);
        Vector3 held = enemy.transform.position;
        Host.Run(1f, 0.02f);
        Assert.Equal(held, enemy.transform.position);
        Assert.Equal(0, UIManager.guideClick);

        Host.SetTouch(Camera.main.WorldToScreenPoint(enemy.transform.position + Vector3.up * 2), true);
        Host.Step(0.02f);
        Host.SetTouch(Vector3.zero, false);
        Assert.True(UIManager.canRun);
        Assert.Equal(1, PlayerPrefs.GetInt("firstClick"));
        Host.Run(1f, 0.02f);
        Assert.NotEqual(held, enemy.transform.position);
    }

    [Fact]
    public void PickupsPayGoldHealUpToTheMaximumAndStartTheirTimers()
    {
        StartBattle();
        Vector3 tank = PlayerManager.playerTransform.position;
        PlayerManager.playerHP = 100;
        UIManager.bloodLevel = 2;
        UIManager.speedLevel = 1;
        ObjectBuffer.InstantiateObject(8, tank, Quaternion.identity);
        ObjectBuffer.InstantiateObject(9, tank, Quaternion.identity);
        ObjectBuffer.InstantiateObject(20, tank, Quaternion.identity);
        Host.Step(0.02f);
        Assert.Equal(10, PlayerManager.playerGoldNum);
        Assert.Equal(240f, PlayerManager.playerHP);
        Assert.Equal(10f, UIManager.speedProp, 1);
        ObjectBuffer.InstantiateObject(9, tank, Quaternion.identity);
        Host.Step(0.02f);
        Assert.Equal(300f, PlayerManager.playerHP);
    }

    [Fact]
    public void DamageIsRefusedUnderAShieldOrWhileTheTankIsHidden()
    {
        StartBattle();
        UIManager.shieldProp = 5;
        PlayerManager.ApplyNPCDamage(50);
        Assert.Equal(300f, PlayerManager.playerHP);
        UIManager.shieldProp = 0;
        PlayerManager.ApplyNPCDamage(50);
        Assert.Equal(250f, PlayerManager.playerHP);
        Assert.Equal(Color.red.g, PlayerManager.playerTransform.GetComponent<Renderer>().material.color.g);
        PlayerManager.playerTransform.gameObject.SetActive(false);
        PlayerManager.ApplyNPCDamage(50);
        Assert.Equal(250f, PlayerManager.playerHP);
    }

    [Fact]
    public void AKillMakesAComboOnlyWithinTenSecondsOfTheLast()
    {
        StartBattle();
        UIManager.UIMANAGER.targetKill = 5;
        Host.Build(() =>
        {
            Scenes.Enemy("Far1", new Vector3(300, 0, 300));
            Scenes.Enemy("Far2", new Vector3(-300, 0, 300));
        });
        Hit("EnemyTank", 1000);
        Host.Run(3f, 0.02f);
        Hit("Far1", 1000);
        Assert.Equal(2, PlayerManager.combeCount);
        Host.Run(10.5f, 0.02f);
        Hit("Far2", 1000);
        Assert.Equal(3, PlayerManager.killNum);
        Assert.Equal(2, PlayerManager.combeCount);
    }
}
