// Plays the engine's part: builds in code what a scene would hold, calls Start, runs frames and
// trigger handlers, moves the clock on, and prints what the scripts make of it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

List<MonoBehaviour> scripts = new List<MonoBehaviour>();
HashSet<GameObject> shown = new HashSet<GameObject>();

// Makes a GameObject whose tag equals its name, so the collider named Player also carries the tag
// Player. It sits at x on the x axis, optionally under parent's transform, with T attached.
// Scripts are recorded so Call reaches them.
T Add<T>(string name, float x = 0, Component parent = null) where T : Component, new()
{
    GameObject obj = new GameObject(name) { tag = name };
    obj.transform.position = new Vector3(x, 0, 0);
    obj.transform.parent = parent?.transform;
    T component = obj.AddComponent<T>();
    if (component is MonoBehaviour script) scripts.Add(script);
    return component;
}

// Calls the callback on each enabled script that has it, as the engine does.
void Call(string callback)
{
    // GetMethod with only a name finds public methods, and ?. skips scripts without one. enabled
    // is read as the list is walked, so a spawner switched off is skipped from that call on.
    foreach (MonoBehaviour script in scripts.Where(s => s.enabled)) script.GetType().GetMethod(callback)?.Invoke(script, null);
}

// Bare template objects with no components. Clones of them are named with the "(Clone)" suffix,
// which is how Step finds spawns.
GameObject[] Objects(params string[] names) => names.Select(name => new GameObject(name)).ToArray();

Collider player = Add<Collider>("Player"), enemy = Add<Collider>("Enemy");
SpawnAreaManager manager = Add<SpawnAreaManager>("SpawnAreaManager");
manager.scoreTXT = Add<TextMesh>("Score");
manager.theTextfeedback = Add<TextMesh>("Feedback");
// Manager's Start copies this cap into the static badguysMax, which Step prints as the second
// number.
manager.badyguysMaxingame = 10;
SPAWN_child_RND[] areas = new SPAWN_child_RND[3];
for (int a = 0; a < 3; a++)
{
    // Spawners stand at x = 100, 200 and 300, each with a child point 5 further on. A printed x of
    // 205 therefore means area 2 spawned at its point.
    areas[a] = Add<SPAWN_child_RND>("AreaSpawner", 100 * a + 100);
    areas[a].SpawnObject = Objects("Zombie", "Crawler");
    areas[a].DelaySpawn = 2;
    Add<Transform>("Point", 100 * a + 105, areas[a]);
}
// Manager's Update switches off the spawner of whichever area the player is flagged in.
manager.area1SpawnObjects = areas[0].gameObject;
manager.area2SpawnObjects = areas[1].gameObject;
manager.area3SpawnObjects = areas[2].gameObject;
AreaOneTrigger area1 = Add<AreaOneTrigger>("Area1");
AreaTwoTrigger area2 = Add<AreaTwoTrigger>("Area2");
Add<AreaThreeTrigger>("Area3");
BaddySpawnTrigger ambush = Add<BaddySpawnTrigger>("Ambush");
ambush.baddy2spawn = Objects("Zombie", "Crawler");
// The ambush spawns at x = 50 or 60, so its clones are told apart from area spawns.
ambush.spawnpoints = new[] { Add<Transform>("AmbushA", 50).gameObject, Add<Transform>("AmbushB", 60).gameObject };
PickupSpawner pickups = Add<PickupSpawner>("PickupSpawner");
PickupSpawnerAlt pickupsAlt = Add<PickupSpawnerAlt>("PickupSpawnerAlt");
pickups.weapons = pickupsAlt.weapons = Objects("Pistol", "Shotgun", "Ammo");
for (int s = 1; s <= 4; s++) Add<Transform>("Spot", -s, pickups);
for (int s = 1; s <= 2; s++) Add<Transform>("Spot", -10 * s, pickupsAlt);
gamemanager game = Add<gamemanager>("GameManager");
game.scoreTXT = Add<TextMesh>("GameScore");

// One Update runs, then for each second the clock moves on 1 and Update runs again. Flags, spawner
// states, new clones and both score texts are then printed.
void Step(string step, int seconds = 0)
{
    Call("Update");
    for (int i = 0; i < seconds; i++)
    {
        Time.Advance(1);
        Call("Update");
    }
    Console.WriteLine($"-- {step}\nPlayer in area 1/2/3: {SpawnAreaManager.PlayerinArea1}/{SpawnAreaManager.PlayerinArea2}/"
        + $"{SpawnAreaManager.PlayerinArea3}; area spawners enabled: {string.Join("/", areas.Select(a => a.enabled))}");
    // shown.Add returns false for a clone printed before, so each spawn is listed once.
    foreach (GameObject o in GameObject.scene.Where(o => o.name.EndsWith("(Clone)") && shown.Add(o)))
    {
        Transform group = o.transform.parent;
        Console.WriteLine($"  spawned {o.name} at {o.transform.position}" + (group == null ? "" : $" under {group.gameObject.name} tagged {group.gameObject.tag}"));
    }
    Console.WriteLine($"bad guys {SpawnAreaManager.numOfBadGuys} of {SpawnAreaManager.badguysMax}; '{manager.scoreTXT.text}'; '{game.scoreTXT.text}'");
}

// Start must run before any Update so the manager has copied the cap and reset its kills.
Call("Start");
Step("Start");
Console.WriteLine($"spots left: {pickups.transform.childCount} on PickupSpawner, {pickupsAlt.transform.childCount} on PickupSpawnerAlt");
area1.OnTriggerEnter(player);
Step("the Player enters area 1; 6 s pass", 6);
// Only the Player's collider sets an area flag, so area 2 stays unflagged.
area2.OnTriggerEnter(enemy);
Step("the Enemy enters area 2");
// The exit clears area 1's flag. The next Update turns area 1's spawner back on and area 2's off.
area1.OnTriggerExit(player);
area2.OnTriggerEnter(player);
Step("the Player leaves area 1 for area 2; 6 s pass", 6);
ambush.OnTriggerEnter(player);
// Only the player's first enter spawns, so one ambush clone appears.
ambush.OnTriggerEnter(player);
Step("the Player enters the ambush trigger twice");
// Each call counts one kill on gamemanager, which its Update shows in GameScore.
game.messageDead();
game.messageDead();
// KILLZ is the count shown in the manager's Score text.
SpawnAreaManager.KILLZ += 2;
Step("two zombies die");
