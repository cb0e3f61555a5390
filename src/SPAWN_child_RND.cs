using UnityEngine;

[System.Serializable]
public class SPAWN_child_RND : MonoBehaviour
{
    public GameObject[] SpawnObject;
    private GameObject rndbaddy;
    public int DelaySpawn;

    public virtual void Start()
    {
        // Runs every DelaySpawn seconds after a two-second delay; disabling this component does
        // not stop InvokeRepeating, but randomSPAWNBADguy spawns nothing while disabled.
        InvokeRepeating("randomSPAWNBADguy", 2, DelaySpawn);
    }

    public virtual void Update()
    {
    }

    public virtual void randomSPAWNBADguy()
    {
        if (enabled && SpawnAreaManager.numOfBadGuys < SpawnAreaManager.badguysMax)
        {
            // GetComponentsInChildren includes this object's own Transform, so the parent itself
            // can be picked as a spawn point.
            Component[] spawnPoints = GetComponentsInChildren(typeof (Transform));
            Transform aSpawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)] as Transform;
            Instantiate(SpawnObject[Random.Range(0, SpawnObject.Length)], aSpawnPoint.transform.position, aSpawnPoint.transform.rotation);
            // The count is shared by every spawner, so badguysMax caps all areas together.
            SpawnAreaManager.numOfBadGuys++;
        }
    }
}
