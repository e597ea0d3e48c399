/*
 * Runs build mode. While isBuilding is set, a camera ray places a grid-snapped preview each frame,
 * and Build spawns the real prefab there if the preview's PreviewObject allows it. Each placement
 * is recorded in the parallel arrays posObj, rotObj and _cur at index _countObj; Load allocates
 * and saves these arrays. ChangeCurrent swaps the preview for the selected entry, and LoadBuild
 * replays a saved placement without the check or the UI.
 */
using System.Collections.Generic;
using UnityEngine;


public class Building : MonoBehaviour
{
    public List<BuildObjects> objects = new List<BuildObjects>();
    public BuildObjects currentObject;
    public Vector3 currentpos;
    public Vector3 currentRot;
    public Transform currentPreview;
    public Transform cam;
    public float offset = 1f;
    public float gridSize = 1f;
    public RaycastHit hit;
    public LayerMask layer;
    public bool isBuilding;
    bool chooseObj;
    public GameObject buttonCancel;
    public GameObject rotateButton;
    public DestroyItem destr;
    public GameObject objectMenuobj;
    /// <summary>
    /// Inventory slot index whose item Build consumes through DestroyItem.DestroyObject.
    /// </summary>
    public int _countSlot;

    public MCFace dir;
     

    /// <summary>
    /// Parallel arrays indexed by placement order. Load.Awake sizes them to 60 and fills them with
    /// Vector3.down and -1 markers.
    /// </summary>
    public Vector3[] posObj;
    public Vector3[] rotObj;
    public int[] _cur;

    public int _countObj;
    // Start is called before the first frame update
    void Start()
    {
        // Needs at least one entry in objects. The rotation starts at -90 on X.
        currentObject = objects[0];
        currentRot = new Vector3 (-90,0,0);
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        
    }

    // Update is called once per frame
    void Update()
    {
        if(isBuilding && !chooseObj)
        {
            StartPreview();
        }
    }
    public void SwitchCurrentBuilding(int i)
    {
        
        ChangeCurrent(i);
    }
    public void ChangeCurrent(int cur)
    {
        
       // Writes the choice into the slot of the next placement. _countObj only advances in Build
       // or LoadBuild, so repeated switches overwrite the same entry.
       _cur[_countObj] = cur;
        currentObject = objects[cur];
        // Only one preview exists at a time: the old one is destroyed before the new one is
        // spawned at the current position and rotation.
        if(currentPreview != null)
        {
            Destroy(currentPreview.gameObject);
            
        }
         GameObject g = Instantiate(currentObject.preview,currentpos,Quaternion.Euler(currentRot));
          currentPreview = g.transform;
        
    }

    public void StartPreview()
    {
       
        // Casts a ray from the camera, at most 9 units, against the layer mask, and skips hits on
        // this object's own transform. currentPreview must exist, because ShowPreview moves it.
        if(Physics.Raycast(cam.position,cam.forward,out hit,9,layer))
        {
           
            
                 if(hit.transform != transform)
                 {
                      ShowPreview(hit);
            
                 }
            
        }
    }

    public void ShowPreview(RaycastHit _hit)
    {
        // Snaps the hit to a grid shifted by offset. With offset 1 and gridSize 1, a hit at (2.4,
        // 0.3, 5.6) becomes (1.4, -0.7, 4.6), rounds to (1, -1, 5) and ends at (2, 0, 6).
        currentpos = _hit.point;
        currentpos -= Vector3.one * offset;
        currentpos = currentpos/gridSize;
        currentpos = new Vector3(Mathf.Round(currentpos.x),Mathf.Round(currentpos.y),Mathf.Round(currentpos.z));
        currentpos = currentpos * gridSize;
        currentpos += Vector3.one * offset;
        currentPreview.position = currentpos;
        currentPreview.localEulerAngles = currentRot;
  
    }

    public void UseButton()
    {
        
       
        Build();
        
        
    }
    public void Build()
    {
        
        PreviewObject preview = currentPreview.GetComponent<PreviewObject> ();                                        
        // PreviewObject clears isBuildable while the preview touches Terrain, so a blocked preview
        // leaves everything unchanged.
        if(preview.isBuildable)
        {
            
            posObj[_countObj] = currentpos;
            rotObj[_countObj] = currentRot;
            _countObj++;
            Instantiate(currentObject.prefab,currentpos,Quaternion.Euler(currentRot));
            isBuilding = false;
            Destroy(currentPreview.gameObject);
            buttonCancel.SetActive(false);
            rotateButton.SetActive(false);
            destr.DestroyObject(_countSlot);
        }
       
    }
    public void LoadBuild()
    {
        // Records the placement the same way as Build and is called by Load.Loading after
        // ChangeCurrent. It skips the buildable check and the UI, and leaves isBuilding unchanged.
        posObj[_countObj] = currentpos;
        rotObj[_countObj] = currentRot;
        _countObj++;
        Instantiate(currentObject.prefab,currentpos,Quaternion.Euler(currentRot));
        Destroy(currentPreview.gameObject);
    }
    public void CancelBuild()
    {
        isBuilding = false;
        Destroy(currentPreview.gameObject);
        buttonCancel.SetActive(false);
        rotateButton.SetActive(false);
    }

    
    public void RotateBuild()
    {
        
        // Adds 90 degrees about Y without wrapping, so after four presses Y is 360.
        currentRot +=  new Vector3(0,90,0);
        currentPreview.localEulerAngles = currentRot;
        
    }
    public static MCFace GetHitFace(RaycastHit hit)

    {

        // Shifting the normal down by one makes each axis-aligned face match one constant. A
        // normal of (0, 0, -1) gives (0, -1, -1), which is South; (0, 1, 0) gives zero, which is
        // Up. Vector3 == compares approximately, and any other normal returns None.
        Vector3 n = hit.normal - Vector3.up;

        if (n == new Vector3(0, -1, -1))

            return MCFace.South;
        else

        if (n == new Vector3(0, -1, 1))

            return MCFace.North;
        else

        if (n == new Vector3(0, 0, 0))

            return MCFace.Up;
        else

        if (n == new Vector3(0, -2, 0))

            return MCFace.Down;
        else

        if (n == new Vector3(-1, -1, 0))

            return MCFace.West;
        else

        if (n == new Vector3(1, -1, 0))

            return MCFace.East;
        else

            return MCFace.None;

    }


}
/// <summary>
/// One buildable entry: Build and LoadBuild spawn prefab, and ChangeCurrent spawns preview.
/// </summary>
[System.Serializable]
public class BuildObjects
{
    public GameObject prefab;
    public string name;
    public GameObject preview;
    public objectsSorts sort;
    public int gold;
}
