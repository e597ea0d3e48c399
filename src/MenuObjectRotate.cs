/*
 * Turns the object about Y by -1.5 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class MenuObjectRotate : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(new Vector3(0,-1.5f * Time.deltaTime,0));
    }   
}
