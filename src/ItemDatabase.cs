/*
 * Builds the item catalog in Awake and looks entries up by id or by name. Each id equals its list
 * position, 0 to 28, which fits the 30-entry itemCount array in Inventory and the ids used by Ads
 * and Inventory.Awake. Both lookups scan from the start and return the first match or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemDatabase : MonoBehaviour
{
    public List<Item> items = new List<Item>();
    void Awake()
    {
        ItemDatabaseSetup();
        
    }
    void ItemDatabaseSetup()
    {
            // Ids must stay unique and below 30, because Inventory uses them as indexes into
            // itemCount. Sprite names must match sprites under a Resources ItemUI folder.
            items.Add (new Item ("Fish", "A food", "Fish",0));
            items.Add (new Item ("Water", "A water", "Water",1));
            items.Add (new Item ("Campfire", "Campfire", "Campfire",2));
            items.Add (new Item ("Plank", "Plank", "Plank",3));
            items.Add (new Item ("Charcoal", "Charcoal", "Charcoal",4));
            items.Add (new Item ("floor_wood", "floor_wood","floor_wood",5));
            items.Add (new Item ("floor_stone", "floor_stone","floor_stone",6));
            items.Add (new Item ("floor_iron", "floor_iron","floor_iron",7));
            items.Add (new Item ("stairs_wood", "stairs_wood","stairs_wood",8));
            items.Add (new Item ("stairs_stone", "stairs_stone","stairs_stone",9));
            items.Add (new Item ("stairs_iron", "stairs_iron","stairs_iron",10));
            items.Add (new Item ("Stone", "Stone","Stone",11));
            items.Add (new Item ("block_wood", "block_wood","block_wood",12));
            items.Add (new Item ("block_stone", "block_stone","block_stone",13));
            items.Add (new Item ("block_iron", "block_iron","block_iron",14));
            items.Add (new Item ("bookshelf", "bookshelf","bookshelf",15));
            items.Add (new Item ("Bed", "Bed","Bed",16));
            items.Add (new Item ("chair", "chair","chair",17));
            items.Add (new Item ("wall_wood", "wall_wood","wall_wood",18));
            items.Add (new Item ("wall_stone", "wall_stone","wall_stone",19));
            items.Add (new Item ("wall_iron", "wall_iron","wall_iron",20));
            items.Add (new Item ("window_wood", "window_wood","window_wood",21));
            items.Add (new Item ("window_stone", "window_stone","window_stone",22));
            items.Add (new Item ("window_iron", "window_iron","window_iron",23));
            items.Add (new Item ("table", "table","table",24));
            items.Add (new Item ("iron", "iron","iron",25));
            items.Add (new Item ("door_wood", "door_wood","door_wood",26));
            items.Add (new Item ("door_stone", "door_stone","door_stone",27));
            items.Add (new Item ("door_iron", "door_iron","door_iron",28));
    }
    
    public Item GetItemByID(int id)
    {
        // Linear scan: id 16, Bed, is found on the 17th comparison. A missing id logs a message
        // and returns null.
        foreach(Item item in items)
        {
            if(item.itemID == id)
            {
                return item;
            }
        }
        Debug.Log("Can't Find item");
        return null;
    }
    public Item GetItemBySprite(string name)
    {
        foreach(Item item in items)
        {
            // Matches on itemName, not itemSpriteName, with an exact case-sensitive comparison. A
            // miss returns null without logging.
            if(item.itemName.Equals(name))
            {
                return item;
            }
        }
        return null;
    }
}
