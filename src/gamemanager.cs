/*
 * Tracks static kill and live enemy counts and writes them, with the cap, to scoreTXT every frame.
 */
using UnityEngine;

[System.Serializable]
public class gamemanager : MonoBehaviour
{
    public static int KilledBaddyAmount;
    public TextMesh scoreTXT;
    public static int CurrentBaddyAmount;
    public static int MaxBaddyAmount  =  20;

    public virtual void Start()
    {
        KilledBaddyAmount = 0;
    }

    public virtual void Update()
    {
        scoreTXT.text = "Zombies killed = " + KilledBaddyAmount + " : " + CurrentBaddyAmount + " of " + MaxBaddyAmount;
    }

    /// <summary>
    /// Each call moves one enemy from the live count to the killed count.
    /// </summary>
    public virtual void messageDead()
    {
        CurrentBaddyAmount = CurrentBaddyAmount - 1;
        KilledBaddyAmount = KilledBaddyAmount + 1;
    }
}
