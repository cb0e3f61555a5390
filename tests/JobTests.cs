using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep state in static fields and the stand-in keeps one scene: these tests run one at a
// time in this one class, each on an emptied scene with the statics it reads set.
public class JobTests
{
    public JobTests()
    {
        GameObject.scene.Clear();
        SpawnAreaManager.PlayerinArea1 = SpawnAreaManager.PlayerinArea2 = SpawnAreaManager.PlayerinArea3 = false;
        SpawnAreaManager.numOfBadGuys = 0;
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    static Collider Collider(string tag)
    {
        Collider collider = Add<Collider>(tag);
        collider.gameObject.tag = tag;
        return collider;
    }

    static List<GameObject> Clones() => GameObject.scene.Where(o => o.name.EndsWith("(Clone)")).ToList();

    static (Action<Collider> enter, Action<Collider> exit, Func<bool> flag)[] AreaTriggers()
    {
        AreaOneTrigger one = Add<AreaOneTrigger>("Area1");
        AreaTwoTrigger two = Add<AreaTwoTrigger>("Area2");
        AreaThreeTrigger three = Add<AreaThreeTrigger>("Area3");
        one.Start();
        two.Start();
        three.Start();
        return new (Action<Collider>, Action<Collider>, Func<bool>)[]
        {
            (one.OnTriggerEnter, one.OnTriggerExit, () => SpawnAreaManager.PlayerinArea1),
            (two.OnTriggerEnter, two.OnTriggerExit, () => SpawnAreaManager.PlayerinArea2),
            (three.OnTriggerEnter, three.OnTriggerExit, () => SpawnAreaManager.PlayerinArea3),
        };
    }

    // An area spawner at x = 10 * area, with one spawn point of its own at x = 10 * area + 1.
    static SPAWN_child_RND Spawner(int area)
    {
        SPAWN_child_RND spawner = Add<SPAWN_child_RND>("Spawner" + area);
        spawner.transform.position = new Vector3(10 * area, 0, 0);
        new GameObject("Point" + area).transform.parent = spawner.transform;
        spawner.transform.GetChild(0).position = new Vector3(10 * area + 1, 0, 0);
        spawner.SpawnObject = new[] { new GameObject("Zombie"), new GameObject("Runner") };
        spawner.DelaySpawn = 3;
        return spawner;
    }

    static SpawnAreaManager Manager(int max, SPAWN_child_RND[] spawners)
    {
        SpawnAreaManager manager = Add<SpawnAreaManager>("Manager");
        manager.scoreTXT = Add<TextMesh>("Score");
        manager.theTextfeedback = Add<TextMesh>("Feedback");
        manager.badyguysMaxingame = max;
        manager.area1SpawnObjects = spawners[0].gameObject;
        manager.area2SpawnObjects = spawners[1].gameObject;
        manager.area3SpawnObjects = spawners[2].gameObject;
        manager.Start();
        return manager;
    }

    static int[] SpawnsPerArea() =>
        Enumerable.Range(1, 3).Select(area => Clones().Count(c => (int)(c.transform.position.x / 10) == area)).ToArray();

    [Fact]
    public void AreaTriggersFlagTheirAreaWhileThePlayerIsInside()
    {
        Collider player = Collider("Player");
        foreach (var trigger in AreaTriggers())
        {
            trigger.enter(player);
            Assert.True(trigger.flag());
            trigger.exit(player);
            Assert.False(trigger.flag());
        }
    }

    [Fact]
    public void AreaTriggersIgnoreOtherCollidersAndExitsWithNoEnter()
    {
        Collider player = Collider("Player");
        Collider enemy = Collider("Enemy");
        foreach (var trigger in AreaTriggers())
        {
            trigger.enter(enemy);
            Assert.False(trigger.flag());
            trigger.enter(player);
            trigger.exit(enemy);
            Assert.True(trigger.flag());
        }
        SpawnAreaManager.PlayerinArea1 = SpawnAreaManager.PlayerinArea2 = SpawnAreaManager.PlayerinArea3 = true;
        foreach (var trigger in AreaTriggers())
        {
            trigger.exit(player);
            Assert.True(trigger.flag());
        }
    }

    [Fact]
    public void ManagerShowsKillsAndSwitchesOffThePlayersAreaSpawner()
    {
        SpawnAreaManager.KILLZ = 7;
        SPAWN_child_RND[] spawners = { Spawner(1), Spawner(2), Spawner(3) };
        SpawnAreaManager manager = Manager(4, spawners);
        Assert.Equal(4, SpawnAreaManager.badguysMax);
        Assert.Equal("  ", manager.theTextfeedback.text);
        SpawnAreaManager.KILLZ = 2;
        for (int area = 0; area < 3; area++)
        {
            SpawnAreaManager.PlayerinArea1 = area == 0;
            SpawnAreaManager.PlayerinArea2 = area == 1;
            SpawnAreaManager.PlayerinArea3 = area == 2;
            manager.Update();
            Assert.Equal(Enumerable.Range(0, 3).Select(a => a != area), spawners.Select(s => s.enabled));
        }
        Assert.Equal("Zombies killed = 2", manager.scoreTXT.text);
    }

    [Fact]
    public void SpawnerSpawnsAtItselfOrAChildAfterTwoSecondsThenEveryDelay()
    {
        SpawnAreaManager.badguysMax = 5;
        SPAWN_child_RND spawner = Spawner(1);
        spawner.Start();
        Time.Advance(1.9f);
        Assert.Empty(Clones());
        Time.Advance(0.1f);
        GameObject zombie = Assert.Single(Clones());
        Assert.Contains(zombie.name, new[] { "Zombie(Clone)", "Runner(Clone)" });
        Assert.Contains(zombie.transform.position.x, new[] { 10f, 11f });
        Time.Advance(2.9f);
        Assert.Single(Clones());
        Time.Advance(0.1f);
        Assert.Equal(2, Clones().Count);
        Assert.Equal(2, SpawnAreaManager.numOfBadGuys);
    }

    [Fact]
    public void SpawnersShareOneCap()
    {
        SpawnAreaManager.badguysMax = 3;
        Spawner(1).Start();
        Spawner(2).Start();
        Time.Advance(20);
        Assert.Equal(3, Clones().Count);
        Assert.Equal(3, SpawnAreaManager.numOfBadGuys);
    }

    [Fact]
    public void BaddySpawnTriggerSpawnsOneBaddyOnThePlayersFirstEnterOnly()
    {
        BaddySpawnTrigger ambush = Add<BaddySpawnTrigger>("Ambush");
        ambush.baddy2spawn = new[] { new GameObject("Zombie"), new GameObject("Runner") };
        ambush.spawnpoints = new[] { new GameObject("A"), new GameObject("B") };
        ambush.spawnpoints[0].transform.position = new Vector3(5, 0, 0);
        ambush.spawnpoints[1].transform.position = new Vector3(6, 0, 0);
        ambush.Start();
        ambush.OnTriggerEnter(Collider("Enemy"));
        Assert.Empty(Clones());
        Collider player = Collider("Player");
        ambush.OnTriggerEnter(player);
        ambush.OnTriggerEnter(player);
        GameObject baddy = Assert.Single(Clones());
        Assert.Contains(baddy.name, new[] { "Zombie(Clone)", "Runner(Clone)" });
        Assert.Contains(baddy.transform.position.x, new[] { 5f, 6f });
    }

    [Theory]
    [InlineData(false, 5)]
    [InlineData(true, 5)]
    [InlineData(false, 2)]
    [InlineData(true, 2)]
    public void PickupSpawnersPlaceWeaponsInOrderAtDifferentSpots(bool alt, int spots)
    {
        dynamic spawner = alt ? Add<PickupSpawnerAlt>("Pickups") : (MonoBehaviour)Add<PickupSpawner>("Pickups");
        Transform spotHolder = spawner.transform;
        for (int i = 0; i < spots; i++)
        {
            GameObject spot = new GameObject("Spot");
            spot.transform.position = new Vector3(i, 0, 0);
            spot.transform.parent = spotHolder;
        }
        spawner.weapons = new[] { new GameObject("Pistol"), new GameObject("Shotgun"), new GameObject("Ammo") };
        spawner.Start();
        int placed = Math.Min(3, spots);
        GameObject group = GameObject.scene.Single(o => o.name == "PICKUP_GROUP");
        Assert.Equal("ammospawn", group.tag);
        Assert.Equal(new[] { "Pistol(Clone)", "Shotgun(Clone)", "Ammo(Clone)" }.Take(placed),
            Enumerable.Range(0, group.transform.childCount).Select(i => group.transform.GetChild(i).gameObject.name));
        Assert.Equal(placed, Clones().Select(c => c.transform.position.x).Distinct().Count(x => x >= 0 && x < spots));
        Assert.Equal(spots - placed, spotHolder.childCount);
        Assert.Equal(spots - placed, GameObject.scene.Count(o => o.name == "Spot"));
    }

    [Fact]
    public void GamemanagerCountsKillsAndShowsThem()
    {
        gamemanager manager = Add<gamemanager>("GameManager");
        manager.scoreTXT = Add<TextMesh>("Score");
        gamemanager.KilledBaddyAmount = 9;
        gamemanager.CurrentBaddyAmount = 5;
        manager.Start();
        manager.messageDead();
        manager.messageDead();
        manager.Update();
        Assert.Equal("Zombies killed = 2 : 3 of 20", manager.scoreTXT.text);
    }
}
