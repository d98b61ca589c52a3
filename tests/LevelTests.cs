/*
 * Plays levels from XML through the game manager and checks triggers, enemy AI, damage, weapon
 * levels, pickups and the HUD. Scenes.StartLevel starts a shipped level by index or an inline XML
 * level, and Wave waits for the two enemies a level spawns and returns them. In the Triggers
 * level, the first trigger spawns the player and sets camera speed 20. At position 10 it spawns
 * two enemies, with a health dialog on the first and a dialog once both are destroyed. At position
 * 20 it runs trigger 5 one second later.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest {
    static int Count<T>() => Object.FindObjectsOfType(typeof(T)).Length;
    static T Find<T>() where T : Object => (T)Object.FindObjectOfType(typeof(T));

    static Enemy[] Wave() {
        // Only exactly two enemies end the wait, matching the two each test level spawns.
        Assert.True(EngineHost.RunUntil(() => Count<Enemy>() == 2));
        return System.Array.ConvertAll(Object.FindObjectsOfType(typeof(Enemy)), o => (Enemy)o);
    }

    [Fact]
    public void AShippedLevelPlaysFromItsXml() {
        GameManager manager = Scenes.StartLevel(0);
        Player player = manager.Player;
        Assert.Equal("Mission 1", manager.SelectedLevel.Name);
        EngineHost.RunSeconds(1);
        // Mission 1 scrolls at 20, and the camera stays 150 above the player.
        Assert.Equal(20, player.velocity.z);
        Assert.Equal(player.position + new Vector3(0, 150, 0), PlayerCamera.Instance.transform.position);
        Assert.Equal(0, Count<Enemy>());

        // The first wave arrives between one and 2.1 seconds into the mission.
        EngineHost.RunSeconds(1.1f);
        Assert.Equal(2, Count<Enemy>());
        EngineHost.Axis("Horizontal", -1);
        EngineHost.RunSeconds(0.4f);
        EngineHost.Axis("Horizontal", 0);
        // Holding left for 0.4 seconds puts the ship at x −40.
        Assert.Equal(-40, player.transform.position.x, 0);
        EngineHost.Button("Fire1", true);
        EngineHost.RunSeconds(1);
        // Firing for a second kills one enemy worth 100 points, and the other has come closer than
        // z 240.
        Assert.Equal(1, manager.Kills);
        Assert.Equal(100, manager.PlayerScore);
        Assert.Equal(1, Count<Enemy>());
        Assert.True(Find<Enemy>().transform.position.z < 240);
    }

    [Fact]
    public void ALevelReadsItsDecimalsWhateverTheMachinesCulture() {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // German formatting uses a comma as the decimal separator, so this checks that "1.5" and
        // "2.5" are still read as one and a half and two and a half.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try {
            Player player = Scenes.StartLevel(0, "<level><trigger><spawn x='1.5'/><camera speed='2.5'/></trigger></level>").Player;
            EngineHost.Frame();
            Assert.Equal(1.5f, player.transform.position.x);
            Assert.Equal(2.5f, player.velocity.z);
        } finally {
            // The culture is restored in finally so later tests read numbers as before.
            CultureInfo.CurrentCulture = culture;
        }
    }

    /// <summary>
    /// AI 0 moves to x 10 at speed 60, then moves at −60 across for one second, and reset index 1
    /// loops back to that second command.
    /// </summary>
    const string Triggers = @"<level>
        <ai id='0'><command mode='move_to_point' x='10' speed='60'/><command mode='move_for_seconds' vx='-60' time='1'/><reset index='1'/></ai>
        <trigger position='0'><spawn/><camera speed='20'/></trigger>
        <trigger position='10'><root z='300'/>
          <enemy t='0' hp='3' ai='0'><onhealth hp='1'><dialog width='200' height='50' duration='2'>Half down</dialog></onhealth></enemy>
          <enemy t='0' x='50'/>
          <ondestroy><dialog width='200' height='50' duration='9'>Wave down</dialog></ondestroy></trigger>
        <trigger id='5'><dialog width='200' height='50' duration='9'>Later</dialog></trigger>
        <trigger position='20'><execute id='5' delay='1'/></trigger>
        </level>";

    [Fact]
    public void TriggersRunAtTheirPositionsAndOnDestroyAfterTheLastSpawnedEnemy() {
        Scenes.StartLevel(0, Triggers);
        Enemy[] wave = Wave();
        // The first enemy has 3 hit points; 2 damage leaves it at 1, which fires its onhealth
        // dialog, while the default enemy is expected to go down from 1 damage.
        wave[1].takeDamage(1);
        wave[0].takeDamage(2);
        EngineHost.Frame();
        Assert.True(Shown("Half down"));
        EngineHost.RunSeconds(2);
        // After two seconds the two-second dialog is gone and the delayed trigger 5 has shown
        // Later; half a point leaves the first enemy alive, so Wave down waits for it.
        wave[0].takeDamage(0.5f);
        EngineHost.Frame();
        Assert.False(Shown("Half down"));
        Assert.False(Shown("Wave down"));
        Assert.True(Shown("Later"));
        wave[0].takeDamage(0.5f);
        EngineHost.Frame();
        Assert.True(Shown("Wave down"));
    }

    [Fact]
    public void MusicSoundSetAIInstantiateAndClearEnemyTriggersDoTheirWork() {
        foreach (string clip in new[] { "theme", "boom" }) EngineHost.RegisterResource(clip, new AudioClip { name = clip });
        Scenes.StartLevel(0, @"<level><ai id='3'><command mode='move_for_seconds' vy='60' time='9'/></ai>
            <trigger><spawn/><music id='theme'/></trigger>
            <trigger position='10'><root z='300'/><enemy t='0' x='50'/>
              <enemy t='0' hp='2'><onhealth hp='1'><setai id='3'/><sound id='boom'/></onhealth>
                <ondestroy><instantiate name='turret' x='5'/><clearenemy/></ondestroy></enemy></trigger></level>");
        // The enemy at x 0 is the one with 2 hit points and the onhealth and ondestroy actions.
        Enemy enemy = System.Array.Find(Wave(), e => e.transform.position.x == 0);
        Assert.Contains("Audio: play theme", EngineHost.Log);
        enemy.takeDamage(1);
        Assert.Contains("Audio: play boom at (0.0, 0.0, 0.0)", EngineHost.Log);
        EngineHost.RunSeconds(0.5f);
        // The new AI moves it up at 60 for 0.5 seconds, so y is about 30.
        Assert.Equal(30, enemy.transform.position.y, 1.5);
        enemy.takeDamage(1);
        EngineHost.Frame();
        // On destroy, the turret is instantiated at x 5, and clearenemy removes the other enemy,
        // leaving none.
        Assert.Equal(0, Count<Enemy>());
        Assert.Equal(new Vector3(5, 0, 0), ((GameObject)System.Array.Find(Object.FindObjectsOfType(typeof(GameObject)), o => o.name == "turret(Clone)")).transform.position);
    }

    [Fact]
    public void EnemiesMoveByTheirAIAndLoopFromTheResetIndex() {
        Scenes.StartLevel(0, Triggers);
        Enemy enemy = Wave()[0];
        // Ten frames reach x 10 at speed 60, which makes each frame 1/60 of a second. The next 60
        // frames at −60 end at −50. After 61 more frames the reset has rerun the one-second move,
        // reaching −110.
        EngineHost.Frame(10);
        Assert.Equal(new Vector3(10, 0, 300), enemy.transform.position);
        EngineHost.Frame(60);
        Assert.Equal(-50, enemy.transform.position.x, 1.5);
        EngineHost.Frame(61);
        Assert.Equal(-110, enemy.transform.position.x, 1.5);
    }

    [Fact]
    public void DamageCostsALifeDropsPowerUpsAndTheFlyInRespawnsTheShipInvulnerable() {
        GameManager manager = Scenes.StartLevel(0);
        Player player = manager.Player;
        EngineHost.Frame();
        // 2 damage drops the shield from 5 to 3, and 4 more cost a life: 2 lives remain, the ship
        // is dead and invulnerable, four power-ups drop and one fly-in starts.
        player.takeDamage(2);
        Assert.Equal(3, player.ShieldEnergy);
        player.takeDamage(4);
        EngineHost.Frame();
        Assert.Equal(2, manager.PlayerLives);
        Assert.True(player.IsDead && player.Invulnerable);
        Assert.Equal(4, Count<PowerUp>());
        Assert.False(player.Fighter.model.active);
        Assert.Equal(1, Count<PlayerRespawn>());

        // After about a second the fly-in has respawned the ship at full shield, still
        // invulnerable for two more seconds; 6 is the total damage taken, 2 plus 4.
        EngineHost.RunSeconds(1.05f);
        Assert.Equal(0, Count<PlayerRespawn>());
        Assert.False(player.IsDead);
        Assert.True(player.Invulnerable);
        Assert.Equal(5, player.ShieldEnergy);
        EngineHost.RunSeconds(2);
        Assert.False(player.Invulnerable);
        Assert.Equal(6, manager.PlayerDamage);
    }

    [Fact]
    public void FullSpecialEnergyRaisesBothWeaponsALevelUpToTwoAndDeathResetsThem() {
        GameManager manager = Scenes.StartLevel(0);
        Player player = manager.Player;
        EngineHost.Frame();
        // Each full special bar raises both weapons a level, capped at 2; the secondary becomes
        // beam, and the bar empties.
        for (int level = 1; level <= 3; level++) {
            player.SpecialEnergy = 1;
            EngineHost.Frame();
            Assert.Equal(System.Math.Min(level, 2), player.PrimaryWeapon.metadata.weaponLevel);
            Assert.Equal("beam", player.SecondaryWeapon.metadata.className);
            Assert.Equal(System.Math.Min(level, 2), player.SecondaryWeapon.metadata.weaponLevel);
            Assert.Equal(0, player.SpecialEnergy);
        }
        player.takeDamage(5);
        // A death at level 2 drops 12 power-ups and resets the primary weapon to level 0.
        Assert.Equal(12, Count<PowerUp>());
        Assert.Equal(0, player.PrimaryWeapon.metadata.weaponLevel);
    }

    [Fact]
    public void PickupsTimedHealthAndTheHudFollowThePlayer() {
        GameManager manager = Scenes.StartLevel(0, Triggers);
        Player player = manager.Player;
        Wave();
        // Damage is only counted once the spawn invulnerability is over.
        Assert.True(EngineHost.RunUntil(() => !player.Invulnerable));
        player.takeDamage(3);
        GameObject powerup = (GameObject)Object.Instantiate(Resources.Load("EnemyPowerup"), player.transform.position + new Vector3(30, 0, 0), Quaternion.identity);
        powerup.GetComponent<PowerUp>().powerType = PowerUpType.SHIELD_ENERGY;
        EngineHost.RunSeconds(0.5f);
        Assert.True(powerup == null);
        // Expected: 2 left after 3 damage, 0.25 from the shield pickup, and 0.1 a second of
        // regeneration over 0.5 seconds, 2.3 in all; the HUD bar shows the shield over 5.
        Assert.Equal(2 + 0.25 + 0.5 * 0.1, player.ShieldEnergy, 0.02);
        Assert.Equal(player.ShieldEnergy / 5, Find<InGameHUD>().shields.progressValue, 0.01);

        GameObject pickup = new GameObject("pickup");
        pickup.transform.position = player.transform.position;
        pickup.AddComponent<Collider>().isTrigger = true;
        // A trigger pickup on the ship's spot loads the named resource and parents the instance to
        // the player.
        pickup.AddComponent<PlayerPickup>().pickupResourceName = "turret";
        EngineHost.Frame(2);
        GameObject turret = (GameObject)System.Array.Find(Object.FindObjectsOfType(typeof(GameObject)), o => o.name == "turret(Clone)");
        Assert.Same(player.transform, turret.transform.parent);

        // The timer sets the 3-point enemy to 1 after one second, which fires the same health
        // dialog as damage does.
        TimedSetHealth timer = new GameObject("timer").AddComponent<TimedSetHealth>();
        timer.enemy = Find<Enemy>();
        timer.delay = 1;
        timer.health = 1;
        EngineHost.RunSeconds(0.9f);
        Assert.Equal(3, timer.enemy.Health);
        EngineHost.RunSeconds(0.2f);
        Assert.Equal(1, timer.enemy.Health);
        Assert.True(Shown("Half down"));
    }
}
