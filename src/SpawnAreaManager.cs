/*
 * Turns the three area spawners on or off from the player-location flags set by the area triggers,
 * disabling only the spawner for the area the player is in. It also holds the static counters
 * shared with SPAWN_child_RND and the kill score shown each frame.
 */
using UnityEngine;

[System.Serializable]
public class SpawnAreaManager : MonoBehaviour
{
    public static System.Boolean PlayerinArea1;
    public static System.Boolean PlayerinArea2;
    public static System.Boolean PlayerinArea3;
    public GameObject area1SpawnObjects;
    public GameObject area2SpawnObjects;
    public GameObject area3SpawnObjects;
    public static int badguysMax;
    public static int numOfBadGuys;
    public int badyguysMaxingame;
    public TextMesh theTextfeedback;
    public static int KILLZ;
    public TextMesh scoreTXT;

    public virtual void Start()
    {
        KILLZ = 0;
        // Copies the inspector limit into the static cap that every SPAWN_child_RND reads;
        // numOfBadGuys is not reset here.
        badguysMax = badyguysMaxingame;
        theTextfeedback.text = "  ";
    }

    public virtual void Update()
    {
        scoreTXT.text = "Zombies killed = " + KILLZ;
        if(PlayerinArea1)
        {
            // The spawner's InvokeRepeating keeps running, but spawns nothing while disabled.
            area1SpawnObjects.GetComponent<SPAWN_child_RND>().enabled = false;
            area2SpawnObjects.GetComponent<SPAWN_child_RND>().enabled = true;
            area3SpawnObjects.GetComponent<SPAWN_child_RND>().enabled = true;
        }
        // The checks run in order, so if several flags are true the later area wins; if none are
        // true, the spawners keep their last state.
        if(PlayerinArea2)
        {
            area1SpawnObjects.GetComponent<SPAWN_child_RND>().enabled = true;
            area2SpawnObjects.GetComponent<SPAWN_child_RND>().enabled = false;
            area3SpawnObjects.GetComponent<SPAWN_child_RND>().enabled = true;
        }
        if(PlayerinArea3)
        {
            area1SpawnObjects.GetComponent<SPAWN_child_RND>().enabled = true;
            area2SpawnObjects.GetComponent<SPAWN_child_RND>().enabled = true;
            area3SpawnObjects.GetComponent<SPAWN_child_RND>().enabled = false;
        }
    }

    public virtual void OnGUI()
    {
    }

}
