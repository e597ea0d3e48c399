/*
 * Keeps a list of the layer-10 colliders that overlap this trigger and, on each Update while
 * second is false, decides whether the object is buildable and gives its renderer the green or the
 * red material to match.
 */
using System.Collections.Generic;
using UnityEngine;

public enum objectsSorts {normal, foundation, floor}

public class SupportPreviewObject : MonoBehaviour
{
    [SerializeField] public Material green;
    [SerializeField] public Material red;
    public List<Collider> col = new List<Collider>();
    public bool isBuildable = false;
    public bool second = false;
    public objectsSorts sorts = objectsSorts.normal;

    public SupportPreviewObject childCol;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == 10){
            Debug.Log(other.name);
            col.Add(other);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.layer == 10){
            Debug.Log("exit" + other.name);
            col.Remove(other);
        }
    }

    private void Update() {
        if(!second)
            ChangeColor();
    }

    public void ChangeColor(){
        // A floor is buildable only with nothing overlapping it. Every other sort, foundation
        // included, also needs childCol to touch at least one layer-10 collider, so childCol must
        // be set for those sorts.
        if(sorts == objectsSorts.floor){
            if(col.Count == 0)
                isBuildable = true;
            else
                isBuildable = false;
        }
            else{
                if(col.Count == 0 && childCol.col.Count > 0)
                    isBuildable = true;
                else
                    isBuildable = false;
            }
        if(isBuildable){
            GetComponent<Renderer>().material = green;
        }
        else{
            GetComponent<Renderer>().material = red;
        }
    }

}
