/*
 * Saves and restores the inventory and placed buildings with PlayerPrefs. Awake sizes the arrays
 * in Inventory and Building and fills them with empty markers. Start restores a save when the menu
 * has set the static isLoad. Save writes every inventory slot and every recorded placement.
 */
using UnityEngine;

public class Load : MonoBehaviour
{
    public static bool isLoad;
    public Inventory _inventory;
    public Building _build;
    void Awake()
    {
        _inventory.saveItems = new int[30];
        _build.posObj = new Vector3[60];
        _build.rotObj = new Vector3[60];
        _build._cur = new int[60];
        
        for(int i = 0; i < 30; i++)
        {
            // -1 marks an empty slot or an unused placement, and Vector3.down marks an unused
            // position or rotation. Save and Loading test for these markers.
            _inventory.saveItems[i] = -1;
        }
        for(int i = 0; i < 60; i++)
        {
            _build._cur[i] = -1;
            _build.posObj[i] = Vector3.down;
            _build.rotObj[i] = Vector3.down;
        }
    }
    void Start()
    {
        if(isLoad)
        { 
            Loading();
            // isLoad is cleared after one load, so a later scene reload starts fresh.
            isLoad = false;
        }
    }
    public void Loading()
    {
        Debug.Log("Load");
        for(int i = 0; i < 30; i++)
        {
            if(PlayerPrefs.GetInt("inv" + i) != -1)
            {
             // AddItem fills the first free slots, not slot i, and records the id in saveItems
             // again.
             _inventory.AddItem(PlayerPrefs.GetInt("inv" + i));
            }
        }
        for(int i = 0; i < 60; i++)
        {
            if(PlayerPrefs.HasKey("posX" + i))
            {
                // Position and rotation are set before ChangeCurrent so the new preview spawns at
                // the saved place. ChangeCurrent also rewrites _cur at the current count, so the
                // next save records the object again.
                _build.currentRot = new Vector3(PlayerPrefs.GetFloat("rotX" + i),PlayerPrefs.GetFloat("rotY" + i),PlayerPrefs.GetFloat("rotZ" + i) );
                _build.currentpos = new Vector3(PlayerPrefs.GetFloat("posX" + i),PlayerPrefs.GetFloat("posY" + i),PlayerPrefs.GetFloat("posZ" + i) );
                _build.ChangeCurrent(PlayerPrefs.GetInt("cur" + i)) ;
                _build.LoadBuild();
            }
        }
    }
    public void Save()
    {
        // Wipes all keys first so that placements removed since the last save leave no stale posX
        // keys, which Loading uses to detect entries.
        PlayerPrefs.DeleteAll();
        Debug.Log("Save");
        for(int i = 0; i < 30; i++)
        {
            PlayerPrefs.SetInt( "inv" + i ,  _inventory.saveItems[i]);
        }
        for(int i = 0; i < 60; i++)
        {
            PlayerPrefs.SetInt("cur"  + i ,_build._cur[i]);
            if(_build.posObj[i] != Vector3.down )
            {
                PlayerPrefs.SetFloat("posX" + i, _build.posObj[i].x);
                PlayerPrefs.SetFloat("posY" + i, _build.posObj[i].y);
                PlayerPrefs.SetFloat("posZ" + i, _build.posObj[i].z);
            
                PlayerPrefs.SetFloat("rotX" + i, _build.rotObj[i].x);
                PlayerPrefs.SetFloat("rotY" + i, _build.rotObj[i].y);
                PlayerPrefs.SetFloat("rotZ" + i, _build.rotObj[i].z);
            }
        }
        

    }
   
}
