/*
 * Sets SpawnAreaManager.PlayerinArea1 while the player is inside this trigger volume; the manager
 * reads it each frame to switch off area one's spawner.
 */
using UnityEngine;

[System.Serializable]
public class AreaOneTrigger : MonoBehaviour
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
            SpawnAreaManager.PlayerinArea1 = true;
            triggered = true;
        }
    }

    public virtual void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player" && triggered)
        {
            SpawnAreaManager.PlayerinArea1 = false;
            triggered = false;
        }
    }

}
