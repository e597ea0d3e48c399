/*
 * Spawns six prefabs at six matching positions on the first frame, since the timer starts at zero,
 * and every 60 seconds after. The second and third pairs turn 90 and 180 degrees about Y. Both
 * arrays need six entries.
 */
using UnityEngine;

public class SpawnItems : MonoBehaviour
{
    [SerializeField] public GameObject[] resBox;
    [SerializeField] public Transform[] positionBox;
    private float timer;

    void Update()
    {
        if(timer > 0)
            timer -= Time.deltaTime;
        else if(timer <= 0){
            Instantiate(resBox[0], positionBox[0].position, Quaternion.identity);
            Instantiate(resBox[1], positionBox[1].position, Quaternion.identity);
            Instantiate(resBox[2], positionBox[2].position, Quaternion.Euler(0, 90, 0));
            Instantiate(resBox[3], positionBox[3].position, Quaternion.Euler(0, 90, 0));
            Instantiate(resBox[4], positionBox[4].position, Quaternion.Euler(0, 180, 0));
            Instantiate(resBox[5], positionBox[5].position, Quaternion.Euler(0, 180, 0));
            timer = 60f;
        } 
    }
}
