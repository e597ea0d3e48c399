using UnityEngine;

public class TouchPad : MonoBehaviour
{
    // MenuScript sets it false when play stops and true when it resumes.
    public static bool isPaused;
}
