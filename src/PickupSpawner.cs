/*
 * At startup, places the weapons prefabs on randomly chosen child transforms and groups the clones
 * under a new PICKUP_GROUP object tagged ammospawn.
 */
using UnityEngine;

[System.Serializable]
public class PickupSpawner : MonoBehaviour
{
    public GameObject[] weapons;
    public int PickCount  =  0;
    public Vector3 tempPostition;
    public int Wait4Respawn  =  0;

    public virtual void Start()
    {
        GameObject pickgroup = new GameObject("PICKUP_GROUP");
        pickgroup.tag  =  "ammospawn";
        GameObject killobjs = new GameObject("ObjectsToDestroy");
        for(int i =  0; i < weapons.Length; i++)
        {
            if(transform.childCount <= 0)
            {
                break;
            }
            Transform spawnPoint = transform.GetChild(Random.Range(0, transform.childCount));
            // Reparenting the point removes it from this object's children, so no point is reused;
            // 3 weapons over 5 children use 3 points.
            spawnPoint.parent  =  killobjs.transform;
            GameObject clone = Instantiate(weapons[PickCount], spawnPoint.position, Quaternion.identity);
            PickCount = PickCount + 1;
            clone.transform.parent  =  pickgroup.transform;
        }
        // Destroying the holder also removes the spawn points that were used.
        Destroy(killobjs);
    }

    public virtual void pickedup()
    {
    }

}
