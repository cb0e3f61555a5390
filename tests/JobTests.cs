/*
 * Checks each spawn script by building a small scene of named, tagged objects, calling Start,
 * trigger handlers and Update directly, and moving the clock with Time.Advance. Spawners produce
 * clones from the clock alone, with no Update call, and the results are read back from the scene.
 * A clone's x position shows which area or spot it came from. The scripts share static flags and
 * counts, which the constructor and the Manager helper set before they are read.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep state in statics and the stand-in keeps one scene: each test, run one at a time,
// starts on an emptied scene with the statics it reads set.
public class JobTests
{
    /// <summary>
    /// Indexed 0 to 2 in the same order as the array AreaTriggers returns.
    /// </summary>
    static readonly Func<bool>[] areaFlags =
    {
        () => SpawnAreaManager.PlayerinArea1, () => SpawnAreaManager.PlayerinArea2, () => SpawnAreaManager.PlayerinArea3,
    };

    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every test. KILLZ and
    /// badguysMax are set by the tests that read them.
    /// </summary>
    public JobTests()
    {
        GameObject.scene.Clear();
        SpawnAreaManager.PlayerinArea1 = SpawnAreaManager.PlayerinArea2 = SpawnAreaManager.PlayerinArea3 = false;
        SpawnAreaManager.numOfBadGuys = 0;
    }

    /// <summary>
    /// Same as the example's Add but keeps no script list, since tests call Start and Update
    /// themselves.
    /// </summary>
    static T Add<T>(string name, float x = 0, Component parent = null) where T : Component, new()
    {
        GameObject obj = new GameObject(name) { tag = name };
        obj.transform.position = new Vector3(x, 0, 0);
        obj.transform.parent = parent?.transform;
        return obj.AddComponent<T>();
    }

    static GameObject[] Clones() => GameObject.scene.Where(o => o.name.EndsWith("(Clone)")).ToArray();

    /// <summary>
    /// dynamic lets the three trigger types take the same Start and OnTriggerEnter/Exit calls,
    /// resolved at run time.
    /// </summary>
    static dynamic[] AreaTriggers()
    {
        dynamic[] triggers = { Add<AreaOneTrigger>("Area1"), Add<AreaTwoTrigger>("Area2"), Add<AreaThreeTrigger>("Area3") };
        foreach (dynamic trigger in triggers) trigger.Start();
        return triggers;
    }

    // Area n's spawner stands at x = 10n, its one spawn point at x = 10n + 1.
    static SPAWN_child_RND[] Spawners(int count)
    {
        return Enumerable.Range(1, count).Select(area =>
        {
            SPAWN_child_RND spawner = Add<SPAWN_child_RND>("Spawner", 10 * area);
            Add<Transform>("Point", 10 * area + 1, spawner);
            spawner.SpawnObject = new[] { new GameObject("Zombie"), new GameObject("Runner") };
            spawner.DelaySpawn = 3;
            return spawner;
        }).ToArray();
    }

    /// <summary>
    /// Integer division maps spawner and point back to the area. x = 20 and x = 21 both give 2.
    /// </summary>
    static int SpawnedIn(int area) => Clones().Count(c => (int)c.transform.position.x / 10 == area);

    [Fact]
    public void AreaTriggersFlagTheirAreaWhileThePlayerIsInside()
    {
        Collider player = Add<Collider>("Player");
        dynamic[] triggers = AreaTriggers();
        for (int area = 0; area < 3; area++)
        {
            triggers[area].OnTriggerEnter(player);
            Assert.True(areaFlags[area]());
            triggers[area].OnTriggerExit(player);
            Assert.False(areaFlags[area]());
        }
    }

    [Fact]
    public void AreaTriggersIgnoreOtherCollidersAndExitsWithNoEnter()
    {
        Collider player = Add<Collider>("Player"), enemy = Add<Collider>("Enemy");
        dynamic[] triggers = AreaTriggers();
        for (int area = 0; area < 3; area++)
        {
            // An Enemy enter sets no flag, and later an Enemy exit does not clear the player's
            // flag.
            triggers[area].OnTriggerEnter(enemy);
            Assert.False(areaFlags[area]());
            triggers[area].OnTriggerEnter(player);
            triggers[area].OnTriggerExit(enemy);
            Assert.True(areaFlags[area]());
            // A new trigger, just started, gets a player exit without its own enter and leaves the
            // flag set.
            AreaTriggers()[area].OnTriggerExit(player);
            Assert.True(areaFlags[area]());
        }
    }

    [Fact]
    public void ManagerShowsKillsAndSwitchesOffThePlayersAreaSpawner()
    {
        SPAWN_child_RND[] spawners = Spawners(3);
        SpawnAreaManager manager = Manager(spawners);
        // Start has reset KILLZ from 7 to 0, copied the cap of 4, and written two spaces as
        // feedback.
        Assert.Equal((0, 4, "  "), (SpawnAreaManager.KILLZ, SpawnAreaManager.badguysMax, manager.theTextfeedback.text));
        SpawnAreaManager.KILLZ = 2;
        for (int area = 0; area < 3; area++)
        {
            SpawnAreaManager.PlayerinArea1 = area == 0;
            SpawnAreaManager.PlayerinArea2 = area == 1;
            SpawnAreaManager.PlayerinArea3 = area == 2;
            manager.Update();
            // Every spawner is on except the one for the flagged area.
            Assert.Equal(Enumerable.Range(0, 3).Select(a => a != area), spawners.Select(s => s.enabled));
        }
        Assert.Equal("Zombies killed = 2", manager.scoreTXT.text);
        // The copied cap holds for all spawners together.
        foreach (SPAWN_child_RND spawner in spawners) spawner.Start();
        Time.Advance(20);
        Assert.Equal((4, 4), (Clones().Length, SpawnAreaManager.numOfBadGuys));
    }

    static SpawnAreaManager Manager(SPAWN_child_RND[] spawners)
    {
        SpawnAreaManager.KILLZ = 7;
        SpawnAreaManager manager = Add<SpawnAreaManager>("Manager");
        manager.scoreTXT = Add<TextMesh>("Score");
        manager.theTextfeedback = Add<TextMesh>("Feedback");
        manager.badyguysMaxingame = 4;
        manager.area1SpawnObjects = spawners[0].gameObject;
        manager.area2SpawnObjects = spawners[1].gameObject;
        manager.area3SpawnObjects = spawners[2].gameObject;
        manager.Start();
        return manager;
    }

    [Fact]
    public void SpawnerSpawnsAtItselfOrAChildAfterTwoSecondsThenEveryDelay()
    {
        // No manager runs here, so the cap is set directly. A cap of 5 is never reached.
        SpawnAreaManager.badguysMax = 5;
        // Nothing at 1 s and the first spawn at 2 s. There is none at 4 s, and the second comes at
        // 5 s, which is 2 + DelaySpawn 3.
        Spawners(1)[0].Start();
        Time.Advance(1);
        Assert.Empty(Clones());
        Time.Advance(1);
        Assert.Equal(1, SpawnedIn(1));
        Time.Advance(2);
        Assert.Single(Clones());
        Time.Advance(1);
        Assert.Equal((2, 2), (SpawnedIn(1), SpawnAreaManager.numOfBadGuys));
    }

    [Fact]
    public void OnlyThePlayersAreaSpawnerStopsSpawning()
    {
        SPAWN_child_RND[] spawners = Spawners(3);
        SpawnAreaManager manager = Manager(spawners);
        foreach (SPAWN_child_RND spawner in spawners) spawner.Start();
        Collider player = Add<Collider>("Player");
        dynamic[] triggers = AreaTriggers();
        triggers[0].OnTriggerEnter(player);
        // Area 1 is switched off before the clock moves, so at 2 s only areas 2 and 3 have
        // spawned.
        manager.Update();
        Time.Advance(2);
        Assert.Equal(new[] { 0, 1, 1 }, new[] { 1, 2, 3 }.Select(SpawnedIn));
        triggers[0].OnTriggerExit(player);
        triggers[1].OnTriggerEnter(player);
        manager.Update();
        // By 5 s, area 1, now on again, has one spawn and area 2, now off, still has one. Area 3
        // has its second.
        Time.Advance(3);
        Assert.Equal(new[] { 1, 1, 2 }, new[] { 1, 2, 3 }.Select(SpawnedIn));
    }

    [Fact]
    public void BaddySpawnTriggerSpawnsOneBaddyOnThePlayersFirstEnterOnly()
    {
        BaddySpawnTrigger ambush = Add<BaddySpawnTrigger>("Ambush");
        ambush.baddy2spawn = new[] { new GameObject("Zombie"), new GameObject("Runner") };
        ambush.spawnpoints = new[] { Add<Transform>("A", 5).gameObject, Add<Transform>("B", 6).gameObject };
        ambush.Start();
        ambush.OnTriggerEnter(Add<Collider>("Enemy"));
        Assert.Empty(Clones());
        Collider player = Add<Collider>("Player");
        ambush.OnTriggerEnter(player);
        // The second player enter adds nothing.
        ambush.OnTriggerEnter(player);
        GameObject baddy = Assert.Single(Clones());
        Assert.Contains(baddy.name, new[] { "Zombie(Clone)", "Runner(Clone)" });
        // The template and point are picked at random, so either one passes.
        Assert.Contains(baddy.transform.position.x, new[] { 5f, 6f });
    }

    [Theory]
    [InlineData(false, 5)]
    [InlineData(true, 5)]
    [InlineData(false, 2)]
    [InlineData(true, 2)]
    public void PickupSpawnersPlaceWeaponsInOrderAtDifferentSpots(bool alt, int spots)
    {
        // The cast gives the conditional a single type. dynamic then lets either class take the
        // calls.
        dynamic spawner = alt ? Add<PickupSpawnerAlt>("Pickups") : (MonoBehaviour)Add<PickupSpawner>("Pickups");
        for (int i = 0; i < spots; i++) Add<Transform>("Spot", i, spawner);
        spawner.weapons = new[] { new GameObject("Pistol"), new GameObject("Shotgun"), new GameObject("Ammo") };
        spawner.Start();
        // 5 spots place all three weapons and leave 2. 2 spots place Pistol and Shotgun and leave
        // 0.
        int placed = Math.Min(3, spots);
        // Placed weapons become children, in array order, of one object tagged ammospawn.
        Transform group = GameObject.scene.Single(o => o.tag == "ammospawn").transform;
        Assert.Equal(new[] { "Pistol(Clone)", "Shotgun(Clone)", "Ammo(Clone)" }.Take(placed),
            Enumerable.Range(0, group.childCount).Select(i => group.GetChild(i).gameObject.name));
        // A distinct x for each clone means no two weapons share a spot.
        Assert.Equal(placed, Clones().Select(c => c.transform.position.x).Distinct().Count());
        Assert.Equal(spots - placed, spawner.transform.childCount);
        // Used spots are gone from the scene, not just from the spawner's children.
        Assert.Equal(spots - placed, GameObject.scene.Count(o => o.name == "Spot"));
    }

    [Fact]
    public void GamemanagerCountsKillsAndShowsThem()
    {
        gamemanager manager = Add<gamemanager>("GameManager");
        manager.scoreTXT = Add<TextMesh>("Score");
        // Start resets the kill count from 9. Two deaths then give 2 killed, and 5 minus 2 leaves
        // 3. The 20 is not set by the test.
        gamemanager.KilledBaddyAmount = 9;
        gamemanager.CurrentBaddyAmount = 5;
        manager.Start();
        manager.messageDead();
        manager.messageDead();
        manager.Update();
        Assert.Equal("Zombies killed = 2 : 3 of 20", manager.scoreTXT.text);
    }
}
