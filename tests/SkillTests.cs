/*
 * Tests the in-battle missile and shield buttons in the HUD: their cost, the missile flight,
 * cooldown, shield protection and the cases where a press is refused. Flying counts the active
 * homing missiles in the object pool. This lets the first test follow the strike from launch to
 * homing in fixed 0.02-second steps.
 */
using UnityEngine;
using Xunit;

public class SkillTests : GameTest
{
    /// <summary>
    /// Scans every child of the pool's parent and counts active SkillBullets named with the
    /// Bullet27 prefix whose target matches; passing null counts missiles that have no target yet.
    /// </summary>
    static int Flying(Transform target)
    {
        int count = 0;
        Transform pool = ObjectBuffer.objectBuffer.parent;
        for (int i = 0; i < pool.childCount; i++)
        {
            SkillBullet missile = pool.GetChild(i).GetComponent<SkillBullet>();
            if (missile != null && missile.gameObject.activeSelf && missile.name.StartsWith("Bullet27") && missile.target == target) count++;
        }
        return count;
    }

    [Fact]
    public void AMissileStrikeCostsOneSilencesEnemiesHomesAndCoolsDownAndAShieldBlocksDamage()
    {
        StartBattle();
        GameScene hud = Find("GameScene").GetComponent<GameScene>();
        Transform enemy = Find("EnemyTank").transform;
        UIManager.UIMANAGER.targetKill = 5;
        // A fixed 0.02-second step makes the timings repeatable; 1.2 seconds is enough for the
        // enemy to come on screen.
        Host.Run(1.2f, 0.02f);
        Assert.True(enemy.GetComponent<_npc>().inScreen);

        // Using a missile drops the count from 2 to 1, saves it, sets the flag that clears enemy
        // bullets and disables the missile button's collider for the cooldown.
        Press(hud.gameObject, "ShowSkill");
        Assert.Equal(1, UIManager.missileCount);
        Assert.Equal(1, PlayerPrefs.GetInt("missileCount"));
        Assert.True(NPCManager.destroyNPCBullet);
        Assert.False(hud.skillCoolCollider[1].enabled);
        Host.Run(0.5f, 0.02f);
        // Half a second after launch, at least three missiles are out with no target.
        Assert.True(Flying(null) >= 3);
        Host.Run(0.9f, 0.02f);
        // After another 0.9 seconds, exactly one missile homes on the enemy and the
        // bullet-clearing flag is off again.
        Assert.Equal(1, Flying(enemy));
        Assert.False(NPCManager.destroyNPCBullet);
        // The cooldown is over within 8 more seconds, so the button's collider is enabled again.
        Host.Run(8f, 0.02f);
        Assert.True(hud.skillCoolCollider[1].enabled);

        UIManager.shieldLevel = 1;
        Press(hud.gameObject, "ShowShield");
        Assert.Equal(1, UIManager.shieldCount);
        Assert.Equal(1, PlayerPrefs.GetInt("shieldCount"));
        // Records HP so it can check that 50 damage is absorbed while the shield is up.
        float hp = PlayerManager.playerHP;
        PlayerManager.ApplyNPCDamage(50);
        Assert.Equal(hp, PlayerManager.playerHP);
        // After 12.2 seconds the shield has run out, so the next 50 damage lowers HP by the full
        // amount.
        Host.Run(12.2f, 0.02f);
        Assert.Equal(0f, UIManager.shieldProp);
        PlayerManager.ApplyNPCDamage(50);
        Assert.Equal(hp - 50, PlayerManager.playerHP);
    }

    [Fact]
    public void SkillsAreRefusedBeforeTheGuideTapAndOutsidePlayAndOpenTheShopWhenNoneIsLeft()
    {
        // Because of the false flag, the guide tap has not happened, so both presses are refused
        // and each count stays at 2.
        StartBattle(4, false);
        GameObject hud = Find("GameScene");
        Press(hud, "ShowSkill");
        Press(hud, "ShowShield");
        Assert.Equal(2, UIManager.missileCount);
        Assert.Equal(2, UIManager.shieldCount);

        // Even after the guide tap, a press while paused is refused.
        UIManager.guideClick = 1;
        UIManager.gameState = UIManager.GameState.Pause;
        Press(hud, "ShowSkill");
        Assert.Equal(2, UIManager.missileCount);

        UIManager.gameState = UIManager.GameState.run;
        UIManager.missileCount = 0;
        Shop.buy1count = 3;
        // With no missiles left during play, the press opens the shop, hides the HUD and resets
        // the shop's per-visit buy count from 3 to 0.
        Press(hud, "ShowSkill");
        Assert.Equal(UIManager.GameState.Shop, UIManager.gameState);
        Assert.True(UIManager.UIMANAGER.Shop.activeSelf);
        Assert.False(hud.activeSelf);
        Assert.Equal(0, Shop.buy1count);
    }
}
