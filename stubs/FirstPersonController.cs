// Stand-in for the first-person controller asset (UnityStandardAssets): it does not walk or look;
// it holds only the water flag that DeathScriptWater sets.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public static bool isWater;
    }
}
