/*
 * Sets the static flags FirstPersonController.isWater and SharkAI.isCircle when the Player-tagged
 * collider enters or leaves this trigger. On leaving, it also calls shark.Patrolling before
 * setting isCircle to true.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class DeathScriptWater : MonoBehaviour
{
    public SharkAI shark;
    void OnTriggerEnter (Collider other)
    {
        if(other.CompareTag("Player"))
        {
            FirstPersonController.isWater = true;
            SharkAI.isCircle = false;
        }
    }
    void OnTriggerExit (Collider other)
    {
        if(other.CompareTag("Player"))
        {
            FirstPersonController.isWater = false;
            shark.Patrolling();
            SharkAI.isCircle = true;
        }
    }
}
