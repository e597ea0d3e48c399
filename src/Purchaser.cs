/*
 * Purchase entry points holding an inventory reference. IsInitialized returns true, so
 * InitializePurchasing returns at once, and BuyConsumable only logs.
 */
using UnityEngine;

public class Purchaser : MonoBehaviour
{
    public static string kProductIDConsumable = "consumable";
    [SerializeField] public Inventory _inventory;

    void Start()
    {
    }

    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }
    }


    private bool IsInitialized()
    {
        return true;
    }

    public void BuyConsumable()
    {
        Debug.Log("Buy");
    }


}
