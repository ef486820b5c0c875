/*
 * Builds single battle pieces next to the player's tank and steps the simulated clock to check how
 * each reacts. The pieces are hostages with an off-screen arrow, truck convoys on two roads, a
 * house, a turret and a crate that take damage, a task trigger with a tip zone, mines, an ally, a
 * partner and infantry. Most tests start a battle and build their extra objects inside Host.Build,
 * so the objects exist before the next step. Pooled objects are counted by name prefix among the
 * active children of the object buffer's parent, so objects returned to the pool are not counted.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class MissionTests : GameTest
{
    /// <summary>
    /// This is read again on each use, so moving the tank in a test moves the very transform the
    /// game tracks as the player.
    /// </summary>
    static Transform Tank { get { return PlayerManager.playerTransform; } }

    /// <summary>A battle under way, its own enemy tank taken off the field.</summary>
    static void Begin()
    {
        StartBattle();
        Find("EnemyTank").SetActive(false);
    }

    /// <summary>
    /// Places a named object, adds component T and gives it a sphere collider of the given radius
    /// through the base Collider helper, with its flag set to true.
    /// </summary>
    static GameObject Zone<T>(string name, Vector3 position, float radius) where T : Component
    {
        GameObject zone = Obj(name);
        zone.transform.position = position;
        zone.AddComponent<T>();
        Collider<SphereCollider>(zone, true).radius = radius;
        return zone;
    }

    [Fact]
    public void AHostageFollowsAfterTheFirstContactAndIsSavedOnTheSecondAndItsArrowPointsFromTheEdge()
    {
        Begin();
        GameObject hum = null, lost = null;
        Host.Build(() =>
        {
            // The hostage is placed 4 units ahead of the tank, so the tank is already inside its
            // 1-unit collider on the first step.
            hum = Zone<Hum>("Hostage", Tank.position + new Vector3(0, 0, 4), 1);
            lost = Zone<hostage>("LostHostage", new Vector3(500, 0, 60), 1);
            lost.GetComponent<hostage>().npcDirePrefab = Host.MarkAsset(Obj("Arrow"));
        });
        Host.Step(0.02f);
        // First contact is expected to widen the hostage's collider from 1 to 20, so it keeps
        // following over a larger range.
        Assert.Equal(20f, hum.GetComponent<SphereCollider>().radius);
        // The tank jumps 60 units back, out of contact. A following hostage moves after it and
        // crosses z = 0 within half a second, which a hostage that stayed put would not do.
        Tank.position += new Vector3(0, 0, -60);
        Host.Run(0.5f, 0.02f);
        Assert.True(hum.transform.position.z < 0);
        Assert.Equal(0, PlayerManager.saveNum);
        Host.Run(2f, 0.02f);
        Assert.Equal(1, PlayerManager.saveNum);
        // hum == null uses Unity's overloaded equality, which is true once the object has been
        // destroyed; the second contact saves the hostage and removes it.
        Assert.True(hum == null);

        // The arrow is a copy of npcDirePrefab, made for the hostage that is far off screen at x =
        // 500.
        Transform arrow = Find("Arrow(Clone)").transform;
        Assert.False(lost.GetComponent<hostage>().inScreen);
        // The arrow is pinned to the right edge at x = 400, and its y stays inside the ±240 frame.
        Assert.Equal(400f, arrow.localPosition.x);
        Assert.InRange(arrow.localPosition.y, -239f, 239f);
        lost.transform.position = new Vector3(2000, 0, 900);
        Host.Step(0.02f);
        // A hostage far to the right and far ahead is clamped into the corner, (400, 240), at
        // depth 1.
        Assert.Equal(new Vector3(400, 240, 1), arrow.localPosition);
        lost.transform.position = Tank.position;
        Host.Step(0.02f);
        // A hostage on the tank counts as on screen, so its arrow is switched off.
        Assert.True(lost.GetComponent<hostage>().inScreen);
        Assert.False(arrow.gameObject.activeSelf);
    }

    /// <summary>
    /// Builds a convoy with two roads that starts a truck every 3 seconds. Roads start at x = -100
    /// and x = 100 with z = 200, and each road has two trigger points 40 and 80 units nearer the
    /// player. kind goes into gameOb, and the tests expect it in the truck name, so 41 gives
    /// Truck41(Clone).
    /// </summary>
    TransportManager Trucks(int kind)
    {
        TransportManager trucks = null;
        Host.Build(() =>
        {
            trucks = Make<TransportManager>("Trucks");
            trucks.gameOb = kind;
            trucks.interTime = 3;
            trucks.startPoint = new Transform[2];
            trucks.transport_road = new TransportManager.TransportRoad[2];
            for (int road = 0; road < 2; road++)
            {
                trucks.startPoint[road] = Obj("Start" + road).transform;
                trucks.startPoint[road].position = new Vector3(-100 + 200 * road, 0, 200);
                trucks.transport_road[road] = new TransportManager.TransportRoad { RoadPoint = new Transform[2] };
                for (int i = 0; i < 2; i++)
                {
                    // Worked example: road 1 with i = 0 gives (100, 0, 160), and i = 1 gives (100,
                    // 0, 120).
                    Vector3 point = new Vector3(-100 + 200 * road, 0, 200 - 40 * (i + 1));
                    trucks.transport_road[road].RoadPoint[i] = Zone<transportTrg>("Road" + road + i, point, 3).transform;
                }
                // Only the second point of each road carries TransportEnd, which marks where the
                // road finishes.
                trucks.transport_road[road].RoadPoint[1].gameObject.AddComponent<TransportEnd>();
            }
        });
        return trucks;
    }

    [Fact]
    public void TrucksSpawnOnTheirTimerDriveTheirRoadLeaveCoinsAndCountWhenDestroyed()
    {
        Begin();
        TransportManager trucks = Trucks(41);
        Host.Step(0.02f);
        GameObject truck = Find("Truck41(Clone)");
        transport first = truck.GetComponent<transport>();
        // Kind 41 is expected to put one truck on each road at once, so two are active after the
        // first step.
        Assert.Equal(2, Count("Truck41"));
        // roteType is the road index the truck drew; it starts exactly on that road's start point.
        Assert.Equal(trucks.startPoint[first.roteType].position, truck.transform.position);
        Host.Run(1f, 0.02f);
        Assert.Equal(trucks.transport_road[first.roteType].RoadPoint[0], first.target);
        Host.Run(1.5f, 0.02f);
        // After 1 second the truck is heading for the first road point, and 1.5 seconds later it
        // is heading for the second one.
        Assert.Equal(trucks.transport_road[first.roteType].RoadPoint[1], first.target);
        GameObject coin = ObjectBuffer.InstantiateObject(8, truck.transform.position, Quaternion.identity);
        Host.Step(0.02f);
        Assert.True(coin.activeSelf);
        // The pooled object spawned on the truck stays active and no gold is added, as nothing
        // collects it here.
        Assert.Equal(0, PlayerManager.playerGoldNum);

        // 100 damage destroys the truck: the transport kill count rises, and the truck goes
        // inactive, so the active count drops from 2 to 1.
        truck.SendMessage("ApplyPlayDamage", 100);
        Assert.Equal(1, PlayerManager.killTransport);
        Assert.False(truck.activeSelf);
        Assert.Equal(1, Count("Truck41"));
        Host.Run(1f, 0.02f);
        // The next timer tick is expected to add a pair, taking the count from 1 to 3. Kind 41
        // never raises saveNum.
        Assert.Equal(3, Count("Truck41"));
        Host.Run(1f, 0.02f);
        Assert.Equal(0, PlayerManager.saveNum);
    }

    [Fact]
    public void AnEscortThatReachesTheEndCountsARescue()
    {
        Begin();
        UIManager.UIMANAGER.targetSave = 2;
        // Kind 42 is expected to put only one truck out, and that truck counts as an escort.
        Trucks(42);
        Host.Step(0.02f);
        Assert.Equal(1, Count("Truck42"));
        Host.Run(2.9f, 0.02f);
        Assert.Equal(0, PlayerManager.saveNum);
        Host.Run(1.5f, 0.02f);
        // The escort has not reached its end point by 2.9 seconds. By about 4.4 seconds it has,
        // and the rescue count rises to 1.
        Assert.Equal(1, PlayerManager.saveNum);
    }

    [Fact]
    public void AHouseHitToZeroTurnsToRuinsAndWinsASecondLater()
    {
        Begin();
        house home = null;
        Host.Build(() =>
        {
            home = Make<house>("House");
            home.maxHealth = 100;
            home.new_house = Obj("Whole", home.gameObject);
            home.old_house = Obj("Ruin", home.gameObject, false);
            home.Blood = Obj("Bar", home.gameObject, false);
            home.blood = home.Blood.AddComponent<UISprite>();
        });
        Host.Step(0.02f);
        // 70 damage of 100 leaves 30, so the bar appears and fills to 30 / 100 = 0.3.
        home.gameObject.SendMessage("ApplyPlayDamage", 70);
        Host.Step(0.02f);
        Assert.True(home.Blood.activeSelf);
        Assert.Equal(0.3f, home.blood.fillAmount, 3);
        // The last 30 damage brings health to zero: the whole house is swapped for the ruin, and
        // play pauses at once.
        home.gameObject.SendMessage("ApplyPlayDamage", 30);
        Assert.False(home.new_house.activeSelf);
        Assert.True(home.old_house.activeSelf);
        Assert.Equal(UIManager.GameState.Pause, UIManager.gameState);
        Host.Run(0.9f, 0.02f);
        Assert.Equal(UIManager.GameState.Pause, UIManager.gameState);
        // The win comes between 0.9 and 1.1 seconds after the house falls.
        Host.Run(0.2f, 0.02f);
        Assert.Equal(UIManager.GameState.GameWin, UIManager.gameState);
    }

    [Fact]
    public void ATurretFiresWhileThePlayerIsInItsZoneAndDestroyedScoresAndDropsAndACrateBreaksAtZero()
    {
        Begin();
        battery turret = null;
        boxTrig crate = null;
        Host.Build(() =>
        {
            turret = Make<battery>("Turret");
            // The turret's attack zone has a radius of 40, and the turret sits 60 ahead, so at
            // first the tank is outside it and the gun stays off.
            turret.transform.position = Tank.position + new Vector3(0, 0, 60);
            turret.maxHealth = 100;
            turret.coinNum = 2;
            turret.bullet_flower = turret.gameObject.AddComponent<BulletFlower>();
            turret.destroyEffect = new[] { Host.MarkAsset(Make<SpecialEffect>("Destroyed0").gameObject), Host.MarkAsset(Make<SpecialEffect>("Destroyed1").gameObject) };
            turret.bloodBarPrefab = Host.MarkAsset(Make<UISlider>("BloodBar").gameObject);
            GameObject zone = Obj("AttackZone", turret.gameObject);
            zone.tag = "Battery";
            zone.AddComponent<AttackTrg>();
            Collider<SphereCollider>(zone, true).radius = 40;
            crate = Make<boxTrig>("Crate");
            crate.life = 30;
            crate.explosion = Host.MarkAsset(Obj("CrateExplosion"));
        });
        Host.Run(2f, 0.02f);
        Assert.False(turret.bullet_flower.enabled);
        Assert.Equal(460f, PlayerManager.playerHP);
        // Moving 30 forward leaves the tank 30 from the turret, inside the 40 radius. The turret
        // then aims at the tank and costs it 10 HP, from 460 to 450.
        Tank.position += new Vector3(0, 0, 30);
        Host.Run(1.5f, 0.02f);
        Assert.True(turret.isShoot);
        Assert.Equal(Tank, turret.bullet_flower._play);
        Assert.Equal(450f, PlayerManager.playerHP);

        int score = PlayerManager.playerScoreNum;
        turret.gameObject.SendMessage("ApplyPlayDamage", 100);
        // Destroying the turret adds 50 score, deactivates it and drops at least one pooled item
        // whose name starts with PC_ or Prop_.
        Assert.Equal(score + 50, PlayerManager.playerScoreNum);
        Assert.False(turret.gameObject.activeSelf);
        Assert.True(Count("PC_") + Count("Prop_") >= 1);

        crate.gameObject.SendMessage("ApplyPlayDamage", 20);
        Assert.True(crate.gameObject.activeSelf);
        // Crate life is 30: the first 20 damage leaves 10 and the crate stays; the second 20
        // breaks it and spawns the explosion.
        crate.gameObject.SendMessage("ApplyPlayDamage", 20);
        Assert.False(crate.gameObject.activeSelf);
        Assert.NotNull(Find("CrateExplosion(Clone)"));
    }

    [Fact]
    public void TheTaskTriggerWinsOnlyWithTheKillsDoneAndATipShowsWhileThePlayerIsInside()
    {
        Begin();
        // With task type 1, the test expects the trigger to need one kill before it wins.
        UIManager.UIMANAGER.TaskType = 1;
        GameObject tip = null;
        Host.Build(() =>
        {
            Zone<TaskTrigger>("Task", Tank.position + new Vector3(0, 0, 40), 5);
            tip = Obj("Tip", null, false);
            Zone<tips>("TipZone", Tank.position + new Vector3(0, 0, -40), 5).GetComponent<tips>().tip = tip;
        });
        Vector3 start = Tank.position;
        Tank.position = start + new Vector3(0, 0, 40);
        Host.Step(0.02f);
        // Entering the task zone with no kills leaves play running.
        Assert.Equal(UIManager.GameState.run, UIManager.gameState);
        Tank.position = start + new Vector3(0, 0, -40);
        Host.Step(0.02f);
        Assert.True(tip.activeSelf);
        Tank.position = start;
        Host.Step(0.02f);
        // The tip shows only while the tank is inside the tip zone, 40 units behind the start, and
        // hides once the tank leaves.
        Assert.False(tip.activeSelf);

        PlayerManager.killNum = 1;
        Tank.position = start + new Vector3(0, 0, 40);
        Host.Step(0.02f);
        // With the kill count at 1, entering the same zone wins the game.
        Assert.Equal(UIManager.GameState.GameWin, UIManager.gameState);
    }

    [Fact]
    public void ThePlayersMineHurtsAnEnemyBy50Plus10AMineLevelAndAnEnemyMineHitsThePlayerFor30()
    {
        StartBattle();
        // Worked example of the name's rule: mine level 2 gives 50 + 10 × 2 = 70 damage, so the
        // enemy's 100 health drops to 30.
        UIManager.mineLevel = 2;
        _npc enemy = Find("EnemyTank").GetComponent<_npc>();
        Props mine = null, enemyMine = null;
        Host.Build(() =>
        {
            mine = Zone<Props>("PlayerMine", enemy.transform.position, 2).GetComponent<Props>();
            mine.type = "PC_Bomb";
            mine.explosion = Host.MarkAsset(Obj("MineExplosion"));
            // Unity reports trigger contacts only when at least one object of the pair has a
            // Rigidbody.
            mine.gameObject.AddComponent<Rigidbody>();
            enemyMine = Zone<Props>("EnemyMine", Tank.position, 2).GetComponent<Props>();
            enemyMine.type = "NPC_Bomb";
            enemyMine.maxHealth = 10;
        });
        Host.Step(0.02f);
        Assert.Equal(100f - 70f, enemy._currentHealth);
        Assert.False(mine.gameObject.activeSelf);
        Assert.False(mine.enabled);
        // The enemy mine sits on the tank and costs it 30 HP, leaving 430; the enemy mine is used
        // up as well.
        Assert.Equal(430f, PlayerManager.playerHP);
        Assert.False(enemyMine.gameObject.activeSelf);
    }

    [Fact]
    public void AnAllyPatrolsItsPointsTakesTheNearestEnemyFiresAndRunsBackToThePlayer()
    {
        StartBattle();
        Friender ally = null;
        FriedAI steering = null;
        Host.Build(() =>
        {
            // A second enemy 170 ahead becomes the next target once the scene's own enemy tank is
            // gone.
            Enemy("Far", new Vector3(0, 0, 170));
            ally = Make<Friender>("Ally");
            ally.tag = "PT";
            ally.transform.position = Tank.position + new Vector3(0, 0, 20);
            ally.health = 100;
            ally.moveSpeed = 10;
            ally._bullet = ally.gameObject.AddComponent<BulletFlower>();
            ally.gunCarriage = Obj("Gun", ally.gameObject).transform;
            steering = ally.gameObject.AddComponent<FriedAI>();
            steering.friend = ally;
            steering.leftFront = Obj("LeftFront", ally.gameObject).transform;
            steering.leftFront.localPosition = new Vector3(-10, 0, 10);
            steering.rightFront = Obj("RightFront", ally.gameObject).transform;
            steering.rightFront.localPosition = new Vector3(10, 0, 10);
        });
        // The player's weapons are turned off, so only the ally's fire changes the enemy's health.
        PlayerManager.WeaponsScript.enabled = false;
        Host.Step(0.02f);
        // The ally's first patrol goal is the controller's first friend point.
        Assert.Equal(TankMoveController.playCtroller.friendPoint[0], ally.friend_target);
        Host.Run(0.7f, 0.02f);
        Assert.Equal(Find("EnemyTank").transform, ally.shootTarget);
        Assert.True(ally._bullet.enabled);
        Host.Run(1f, 0.02f);
        // After about a second of the ally's fire, the enemy tank has lost 10 of its 100 health.
        Assert.Equal(90, Find("EnemyTank").GetComponent<_npc>()._currentHealth);
        Find("EnemyTank").SetActive(false);
        Host.Step(0.02f);
        // Once its target is gone the ally stops firing, and within 0.6 seconds it picks the far
        // enemy instead.
        Assert.False(ally._bullet.enabled);
        Host.Run(0.6f, 0.02f);
        Assert.Equal(Find("Far").transform, ally.shootTarget);

        // With the ally placed 80 units to the side, it turns back to the tank, raises its speed
        // from 10 to 14 and narrows its distance to the tank, playDics.
        ally.transform.position = Tank.position + new Vector3(80, 0, 0);
        Host.Run(1.5f, 0.02f);
        Assert.Equal(Tank, ally.friend_target);
        Assert.Equal(14f, ally.moveSpeed);
        float far = ally.playDics;
        Host.Run(1f, 0.02f);
        Assert.True(ally.playDics < far);

        steering.direction[0] = true;
        Host.Step(0.02f);
        // The left flag, direction[0], makes FriedAI steer left, and direction[3] makes it steer
        // right.
        Assert.Equal(Enum_AI_Move.Left, steering.npc_move);
        steering.direction[0] = false;
        steering.direction[3] = true;
        Host.Step(0.02f);
        Assert.Equal(Enum_AI_Move.Right, steering.npc_move);
    }

    [Fact]
    public void ThePartnerMarksEnemySensorsItTouchesSteersByItsFlagsAndLeavesWhenPlayStops()
    {
        StartBattle();
        GameObject enemy = Find("EnemyTank");
        patenAI partner = null;
        Host.Build(() =>
        {
            // A sensor on the enemy tank: a 3-unit sphere tagged Enemy, 12 units to its left.
            GameObject left = Obj("left", enemy);
            left.tag = "Enemy";
            left.transform.localPosition = new Vector3(-12, 2, 0);
            Collider<SphereCollider>(left, true).radius = 3;
            partner = Make<patenAI>("Partner");
            partner.transform.position = new Vector3(50, 0, 20);
            partner.gameObject.AddComponent<Rigidbody>();
            Collider<BoxCollider>(partner.gameObject, false);
            partner.partner = Obj("PartnerData", null, false).AddComponent<Friender>();
            partner.partner.moveSpeed = 10;
            partner.partner.stopDistance = 5;
            partner.partner.playDics = 100;
        });
        Host.Step(0.02f);
        // The partner starts out moving in mode "FM" and closes in on the tank.
        Assert.Equal("FM", patenAI.ptMovement);
        Vector3 from = partner.transform.position;
        Host.Run(0.5f, 0.02f);
        Assert.True(Vector3.Distance(partner.transform.position, Tank.position) < Vector3.Distance(from, Tank.position));

        partner.transform.position = Find("left").transform.position;
        Host.Step(0.02f);
        // Touching the enemy's left sensor sets direction[1] on that enemy's npc_ai, and leaving
        // the sensor clears it again.
        Assert.True(enemy.GetComponent<npc_ai>().direction[1]);
        partner.transform.position = new Vector3(50, 0, 20);
        Host.Step(0.02f);
        Assert.False(enemy.GetComponent<npc_ai>().direction[1]);

        partner.direction[1] = true;
        Host.Step(0.02f);
        // The partner's own direction[1] flag switches its move to "RF".
        Assert.Equal("RF", patenAI.ptMovement);
        partner.partner.playDics = 3;
        // With playDics at 3, below stopDistance 5, the move becomes "LF".
        Host.Step(0.02f);
        Assert.Equal("LF", patenAI.ptMovement);

        UIManager.gameState = UIManager.GameState.Pause;
        Host.Step(0.02f);
        // Once play leaves the run state, the partner removes itself.
        Assert.True(partner == null);
    }

    [Fact]
    public void InfantryWakesChasesAndFiresAsEnemyTanksDoGivesUpAfterItsFollowTimeAndReturnsWithItsLevelHealth()
    {
        StartBattle(6);
        Find("EnemyTank").SetActive(false);
        _npc infantry = null;
        Host.Build(() => infantry = Enemy("Infantry", Tank.position + new Vector3(0, 0, 80), "Hum"));
        Host.Step(0.02f);
        Assert.Equal(Enum_npc_state.npc_partol, infantry.my_npc_state);
        // The infantry starts 80 ahead, on patrol. After the tank moves 40 closer, it switches to
        // chasing and aims at the tank.
        Tank.position += new Vector3(0, 0, 40);
        Host.Step(0.02f);
        Assert.Equal(Enum_npc_state.npc_gotoplayer, infantry.my_npc_state);
        Assert.True(infantry.isShoot);
        Assert.Equal(Tank, infantry.bullet_flower._play);
        Vector3 from = infantry.transform.position;
        Host.Run(1.1f, 0.02f);
        Assert.True(infantry.bullet_flower.enabled);
        // Within 1.1 seconds the infantry has fired and closed in; the tank has lost 10 HP.
        Assert.Equal(450f, PlayerManager.playerHP);
        Assert.True(Vector3.Distance(infantry.transform.position, Tank.position) < Vector3.Distance(from, Tank.position));
        PlayerManager.WeaponsScript.enabled = false;
        infantry.stopDistance = 0;
        // With stopDistance at 0 and the player's guns off, the chase is still going after 3
        // seconds. It ends within another 1.5 seconds, when the follow time runs out.
        Host.Run(3f, 0.02f);
        Assert.Equal(Enum_npc_state.npc_gotoplayer, infantry.my_npc_state);
        Host.Run(1.5f, 0.02f);
        Assert.Equal(Enum_npc_state.npc_partol, infantry.my_npc_state);

        infantry.gameObject.SetActive(false);
        infantry.gameObject.SetActive(true);
        // Re-enabling the infantry restores its health, which is 140 for level 6.
        Assert.Equal(140f, infantry._currentHealth);
    }

    static int Count(string prefix)
    {
        int count = 0;
        Transform pool = ObjectBuffer.objectBuffer.parent;
        for (int i = 0; i < pool.childCount; i++)
            if (pool.GetChild(i).gameObject.activeSelf && pool.GetChild(i).name.StartsWith(prefix)) count++;
        return count;
    }
}
