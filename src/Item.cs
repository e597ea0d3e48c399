/*
 * Serializable record of an item's name, description, id and sprite. The four-argument constructor
 * loads the sprite from Resources under ItemUI/ by its sprite name.
 */
using UnityEngine;


[System.Serializable]
public class Item
{
public string itemName;
public string itemDescription;

public Sprite itemSprite;
public string itemSpriteName;
public int itemID;

    public Item( string name, string description,string spriteName, int id)
    {
        
        itemName = name;
        itemDescription = description;
        itemSpriteName = spriteName;
        // Resources.Load returns null when no sprite exists at that path.
        itemSprite = Resources.Load<Sprite>("ItemUI/"+spriteName);
        itemID = id;
    }

    public Item()
    {
        
    }
}
