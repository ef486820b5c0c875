/*
 * Plays battle levels through the Host driver and checks the fight rules by the state they leave
 * in the static managers (PlayerManager, UIManager, NPCManager) and in PlayerPrefs. The base class
 * resets statics and the save before every test. Most tests call StartBattle, which loads level 4
 * and runs 4.2 s so the prompt has gone and the tank exists. Time moves only through Host.Run and
 * Host.Step, so each assertion is tied to the simulated seconds that passed before it.
 */
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
    [Fact]
    public void TheStartPlaysLevelOneToAWin()
    {
        // Program.Main runs the game from its first scene and returns 0; the checks below show the
        // run ended with one kill, a win, the tank past z = 30 with some damage taken, and the
        // second scene NPC gone.
        Assert.Equal(0, Program.Main());
        Assert.Equal(1, PlayerManager.killNum);
        Assert.Equal(UIManager.GameState.GameWin, UIManager.gameState);
        Assert.True(PlayerManager.playerTransform.position.z > 30);
        Assert.True(PlayerManager.playerHP < PlayerManager.playerMaxHP);
        Assert.True(NPCManager.SceneNpc[1] == null);
        Assert.Equal(1, PlayerPrefs.GetInt("firstClick"));
        // Win payout: the fixed first term, plus 10, plus 20 per combo, plus the gold picked up,
        // plus 100. The same sum must also be saved under "playcoins".
        Assert.Equal(82032038 + 10 + PlayerManager.combeCount * 20 + PlayerManager.playerGoldNum + 100, UIManager.playCoins);
        Assert.Equal(UIManager.playCoins, PlayerPrefs.GetInt("playcoins"));
    }

    [Fact]
    public void PlayWaitsForThePromptUnitsWaitForTheGuideTapAndTheTargetIsAnEnemyInRangeAndSight()
    {
        // With tank 2 at armor level 1 the expected max HP is 300 + 400 * 0.8 = 620.
        PlayerPrefs.SetInt("tankIndex", 2);
        PlayerPrefs.SetInt("ArmorLevel2", 1);
        Host.LoadLevel(4);
        GameObject enemy = Find("EnemyTank");
        // At 3.9 s the level is still paused and no tank exists; 0.2 s later the game runs. The
        // tank therefore appears between 3.9 and 4.1 s, and StartBattle runs 4.2 s to get past
        // that point.
        Host.Run(3.9f, 0.02f);
        Assert.Equal(UIManager.GameState.Pause, UIManager.gameState);
        Assert.True(PlayerManager.playerTransform == null);
        Host.Run(0.2f, 0.02f);
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Assert.Equal(300 + 400 * 0.8f, PlayerManager.playerMaxHP);
        Assert.Equal(PlayerManager.playerMaxHP, PlayerManager.playerHP);
        Assert.Equal(2, PlayerManager.WeaponsScript.tanke_Type);
        Assert.Equal("Destroy  tanks:0/1", Find("Task0").GetComponent<UILabel>().text);

        // An enemy placed 50 units ahead becomes the target. Until the guide tap, canRun stays
        // false and the enemy is held in place.
        enemy.transform.position = new Vector3(0, 0, 50);
        Host.Run(0.5f, 0.02f);
        Assert.Equal(enemy.transform, PlayerManager.playerTarget);
        Assert.False(UIManager.canRun);
        Vector3 held = enemy.transform.position;
        Host.Run(1f, 0.02f);
        Assert.Equal(held, enemy.transform.position);
        Assert.Equal(0, UIManager.guideClick);

        // Tapping just above the enemy's screen position is the guide tap: guideClick was 0 before
        // it, and the tap sets canRun and saves firstClick as 1.
        Host.SetTouch(Camera.main.WorldToScreenPoint(enemy.transform.position + Vector3.up * 2), true);
        Host.Step(0.02f);
        Host.SetTouch(Vector3.zero, false);
        Assert.True(UIManager.canRun);
        Assert.Equal(1, PlayerPrefs.GetInt("firstClick"));
        Host.Step(0.02f);
        // Holding a touch at (187, 306) drives the tank. After 1 s its speed is (50 + 60 * 0.4) *
        // 45 / 50 = 66.6, compared with zero decimals.
        Host.SetTouch(new Vector3(187, 306, 0), true);
        Host.Run(1f, 0.02f);
        Assert.NotEqual(held, enemy.transform.position);
        Assert.Equal((50 + 60 * 0.4f) * 45 / 50, PlayerManager.playerTransform.rigidbody.velocity.magnitude, 0);

        Host.SetTouch(Vector3.zero, false);
        Vector3 tank = PlayerManager.playerTransform.position;
        // An enemy 500 units ahead is out of range, so the target clears. The next case puts an
        // enemy 50 units ahead with a layer-17 wall between them, and the target must still stay
        // null.
        enemy.transform.position = tank + new Vector3(0, 0, 500);
        Host.Run(0.3f, 0.02f);
        Assert.Null(PlayerManager.playerTarget);
        Host.Build(() =>
        {
            Scenes.Enemy("Hidden", tank + new Vector3(0, 0, 50));
            GameObject wall = Scenes.Obj("Wall");
            wall.layer = 17;
            wall.transform.position = tank + new Vector3(0, 0, 25);
            Scenes.Collider<BoxCollider>(wall, false).size = new Vector3(40, 10, 2);
        });
        Host.Run(0.3f, 0.02f);
        Assert.Null(PlayerManager.playerTarget);
    }

    [Fact]
    public void PickupsPayGoldHealUpToTheMaximumAndStartTheirTimers()
    {
        StartBattle();
        Vector3 tank = PlayerManager.playerTransform.position;
        PlayerManager.playerHP = PlayerManager.playerMaxHP - 200;
        UIManager.bloodLevel = 2;
        UIManager.speedLevel = 1;
        // Pickup 8 pays gold, pickup 9 heals and pickup 20 sets speedProp. All three spawn on the
        // tank, so one step collects them.
        ObjectBuffer.InstantiateObject(8, tank, Quaternion.identity);
        ObjectBuffer.InstantiateObject(9, tank, Quaternion.identity);
        ObjectBuffer.InstantiateObject(20, tank, Quaternion.identity);
        Host.Step(0.02f);
        Assert.Equal(10, PlayerManager.playerGoldNum);
        // With bloodLevel 2 the heal restores 140 of the 200 missing HP. A second heal stops at
        // playerMaxHP and does not go past it.
        Assert.Equal(PlayerManager.playerMaxHP - 60, PlayerManager.playerHP);
        Assert.Equal(10f, UIManager.speedProp, 1);
        ObjectBuffer.InstantiateObject(9, tank, Quaternion.identity);
        Host.Step(0.02f);
        Assert.Equal(PlayerManager.playerMaxHP, PlayerManager.playerHP);
    }

    [Fact]
    public void DamageIsRefusedUnderAShieldOrWhileTheTankIsHidden()
    {
        StartBattle();
        UIManager.shieldProp = 5;
        PlayerManager.ApplyNPCDamage(50);
        // StartBattle leaves the level-4 tank at 460 HP, so an unchanged 460 shows the shield
        // refused the 50 damage. Without a shield HP drops to 410 and the tank is tinted red.
        Assert.Equal(460f, PlayerManager.playerHP);
        UIManager.shieldProp = 0;
        PlayerManager.ApplyNPCDamage(50);
        Assert.Equal(410f, PlayerManager.playerHP);
        Assert.Equal(Color.red.g, PlayerManager.playerTransform.GetComponent<Renderer>().material.color.g);
        // A deactivated tank takes no damage.
        PlayerManager.playerTransform.gameObject.SetActive(false);
        PlayerManager.ApplyNPCDamage(50);
        Assert.Equal(410f, PlayerManager.playerHP);
    }

    [Fact]
    public void AKillMakesAComboOnlyWithinTenSecondsOfTheLast()
    {
        StartBattle();
        // A targetKill of 5 keeps the level running while three enemies die.
        UIManager.UIMANAGER.targetKill = 5;
        Host.Build(() =>
        {
            Scenes.Enemy("Far1", new Vector3(300, 0, 300));
            Scenes.Enemy("Far2", new Vector3(-300, 0, 300));
        });
        Hit("EnemyTank", 1000);
        Host.Run(3f, 0.02f);
        Hit("Far1", 1000);
        // A kill 3 s after the previous one raises the combo to 2. After a 10.5 s gap the next
        // kill still counts toward killNum but leaves the combo at 2.
        Assert.Equal(2, PlayerManager.combeCount);
        Host.Run(10.5f, 0.02f);
        Hit("Far2", 1000);
        Assert.Equal(3, PlayerManager.killNum);
        Assert.Equal(2, PlayerManager.combeCount);
    }

    [Fact]
    public void TheBattlesEffectsRun()
    {
        StartBattle();
        GameScene hud = Find("GameScene").GetComponent<GameScene>();
        UIManager.UIMANAGER.targetKill = 5;
        Combo combo = Find("Combo").GetComponent<Combo>();
        // A combo of 12 is drawn as the digit sprites "1" and "2" with the third hidden. At 5,
        // only the first sprite shows.
        PlayerManager.combeCount = 12;
        Combo.backtime = 4;
        GameObject blast = ObjectBuffer.InstantiateObject(12, Vector3.zero, Quaternion.identity);
        GameObject decal = ObjectBuffer.InstantiateObject(28, Vector3.zero, Quaternion.identity);
        Material scorch = decal.GetComponent<Renderer>().material;
        GameObject effect = null, move = null, grow = null, adjusted = null;
        Material water = new Material();
        // On a 1024 x 600 screen, UIadust scales its object to 1.024 on x.
        Host.SetScreen(1024, 600);
        Host.Build(() =>
        {
            GuildHitEnemy hit = Scenes.Make<GuildHitEnemy>("Hit");
            hit.delay = 1;
            effect = hit.effect = Scenes.Obj("HitEffect", null, false);
            move = Scenes.Make<MOVE>("Move").gameObject;
            grow = Scenes.Make<myTweenScale>("Grow").gameObject;
            Scenes.Make<UVanimation>("Water").mat = water;
            adjusted = Scenes.Make<UIadust>("Adjusted").gameObject;
        });
        Assert.True(effect.activeSelf);
        Host.Step(0.02f);
        // grow is toggled off and on before the 1.2 s run, after which its x scale is near 1.
        grow.SetActive(false);
        grow.SetActive(true);
        Assert.Equal("1", combo.sprites[0].spriteName);
        Assert.Equal("2", combo.sprites[1].spriteName);
        Assert.False(combo.sprites[2].gameObject.activeSelf);
        Assert.True(combo.tweenmove.enabled);
        Assert.Equal(1.024f, adjusted.transform.localScale.x);
        Assert.Contains(Host.Labels, label => label.Length > 0);
        Assert.NotEqual(Vector2.zero, scorch.GetTextureOffset("_MainTex"));
        // After 1.2 s the pooled blast (12) is inactive and the hit effect is hidden once its 1 s
        // delay has passed. MOVE has carried its object to x = 12, the water offset has scrolled
        // to negative y, and the scorch decal has faded to an alpha between 0.85 and 0.9.
        Host.Run(1.2f, 0.02f);
        Assert.False(blast.activeSelf);
        Assert.False(effect.activeSelf);
        Assert.Equal(12f, move.transform.position.x, 0);
        Assert.Equal(1f, grow.transform.localScale.x, 1);
        Assert.True(water.GetTextureOffset("_MainTex").y < 0);
        Assert.InRange(scorch.color.a, 0.85f, 0.9f);
        PlayerManager.combeCount = 5;
        Host.Step(0.02f);
        Assert.Equal("5", combo.sprites[0].spriteName);
        Assert.False(combo.sprites[1].gameObject.activeSelf);

        // Counting from here, the HUD's gos panel shows by 5 s with its arrow near 0°, the scorch
        // decal is gone by 9 s, and gos is hidden again by 11.5 s.
        Host.Run(5f, 0.02f);
        Assert.True(hud.gos.activeSelf);
        Assert.InRange(hud.arrow.transform.localEulerAngles.z, 0f, 10f);
        Host.Run(4f, 0.02f);
        Assert.False(decal.activeSelf);
        Host.Run(2.5f, 0.02f);
        Assert.False(hud.gos.activeSelf);
    }
}
