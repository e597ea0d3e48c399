/*
 * Tints a build preview and reports whether it may be placed. While a Terrain-tagged collider
 * stays in its trigger, it shows blockcolor and isBuildable is false. Leaving restores passcolor
 * and sets isBuildable to true, and Building.Build reads this flag.
 */
using UnityEngine;

public class PreviewObject : MonoBehaviour
{
    public bool isBuildable = true;

    public Color passcolor = new Color (1,1,1,0.5f);
    public Color blockcolor = new Color (1,0,0,0.5f);

    void Start()
    {
        ChangeColor(passcolor);
    }

    void OnTriggerStay(Collider other)
    {
       
        if(other.CompareTag("Terrain"))
        {
            
            ChangeColor(blockcolor);
            isBuildable = false;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if(other.CompareTag("Terrain"))
        {
            
            // If another Terrain collider still overlaps, the next OnTriggerStay turns the flag
            // back to false.
            ChangeColor(passcolor);
            isBuildable = true;
        }
    }
     void ChangeColor( Color col)
    {
        foreach(MeshRenderer mesh in GetComponentsInChildren<MeshRenderer>())
            {
                // Renderer.materials returns per-renderer material instances, so recoloring one
                // preview leaves the shared materials unchanged.
                foreach(Material material in mesh.materials)
                {
                    material.color = col;
                }
            }
    }
}
