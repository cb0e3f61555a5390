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
        // Spawns once for the life of this object; triggered is never reset.
        if(other.tag == "Player" && !triggered)
        {
            // Random.Range with ints excludes the max, so any index is valid, but an empty array
            // throws.
            GameObject rnd2SpawnTHis = baddy2spawn[Random.Range(0, baddy2spawn.Length)];
            GameObject sPAWNFromThisPlace = spawnpoints[Random.Range(0, spawnpoints.Length)];
            Instantiate(rnd2SpawnTHis, sPAWNFromThisPlace.transform.position, sPAWNFromThisPlace.transform.rotation);
            triggered = true;
        }
    }

}
