/*
 * Spawns one enemy the first time the player enters this trigger: a random prefab from
 * baddy2spawn, placed at a random spawnpoint with that point's position and rotation.
 */
using UnityEngine;

[System.Serializable]
public class BaddySpawnTrigger : MonoBehaviour
{
    public System.Boolean triggered;
    public GameObject[] baddy2spawn;
    public GameObject[] spawnpoints;

    public virtual void Start()
    {
        triggered = false;
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" && !triggered)
        {
            GameObject baddyToSpawn = baddy2spawn[Random.Range(0, baddy2spawn.Length)];
            GameObject spawnPoint = spawnpoints[Random.Range(0, spawnpoints.Length)];
            Instantiate(baddyToSpawn, spawnPoint.transform.position, spawnPoint.transform.rotation);
            // Nothing clears this after it is set, so later entries spawn nothing.
            triggered = true;
        }
    }

}
