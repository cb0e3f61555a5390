/*
 * Sets SpawnAreaManager.PlayerinArea3 while the player is inside this trigger volume; the manager
 * reads it each frame to switch off area three's spawner.
 */
using UnityEngine;

[System.Serializable]
public class AreaThreeTrigger : MonoBehaviour
{
    public System.Boolean triggered;

    public virtual void Start()
    {
        triggered = false;
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // The triggered flag pairs each exit with an earlier entry.
        if(other.tag == "Player" && !triggered)
        {
            SpawnAreaManager.PlayerinArea3 = true;
            triggered = true;
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player" && triggered)
        {
            SpawnAreaManager.PlayerinArea3 = false;
            triggered = false;
        }
    }

}
