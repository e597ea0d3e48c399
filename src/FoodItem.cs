/*
 * Moves the object along its local back axis at one unit per second and lets it destroy itself. It
 * also holds a resource kind and an amount.
 */
using UnityEngine;

public class FoodItem : MonoBehaviour
{
    public HungerType hungerType;
    public int amountToAdd = 25;

    public enum HungerType
    {
        Food,
        Water,
        Planks,
        Charcoal,
        Stone,
        Iron
    }

int speed = 1;

void Update()
{
    transform.Translate(Vector3.back * Time.deltaTime * speed);
}
public void DestroyObject()
{
    Destroy(this.gameObject);
}
}
