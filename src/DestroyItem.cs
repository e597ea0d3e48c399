/*
 * Removes inventory item objects by slot index, and destroys any FoodItem-tagged object that
 * enters its trigger.
 */
using UnityEngine;

public class DestroyItem : MonoBehaviour
{
    public void DestroyObject(int i)
    {
        // Child i is slot i, and the slot's first child is the item object.
        transform.GetChild(i).GetChild(0).GetComponent<ItemObj>().DestroyItem();
        
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("FoodItem"))
        {
           Debug.Log("Collider");
            Destroy(other.gameObject);
        }
    }
}
