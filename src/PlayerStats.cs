/*
 * Runs three survival meters whose values live in UI sliders. Start sets each slider's range and
 * fills it. Update then drains hunger and thirst every frame, and drains health once either is
 * empty, twice as fast when both are. When health reaches zero it calls Death and disables this
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStats : MonoBehaviour
{
    [SerializeField] public MenuScript deathScript;
    
    [SerializeField] public Slider healthSlider;
    [SerializeField] public int maxHealth;
    /// <summary>
    /// Seconds per point: each frame subtracts deltaTime divided by the rate, so a rate of 2 drains
    /// 0.5 a second.
    /// </summary>
    [SerializeField] public int healthFallRate;
    [SerializeField] public Slider hungrySlider;
    [SerializeField] public int maxHungry;
    [SerializeField] public int hungryFallRate;
    [SerializeField] public Slider thirstSlider;
    [SerializeField] public int maxThirst;
    [SerializeField] public int thirstFallRate;

    private void Start()
    {
        healthSlider.maxValue = maxHealth;
        healthSlider.value = maxHealth;
        
        hungrySlider.maxValue = maxHungry;
        hungrySlider.value = maxHungry;
        
        thirstSlider.maxValue = maxThirst;
        thirstSlider.value = maxThirst;
    }

    private void Update()
    {
        if(hungrySlider.value <= 0 && thirstSlider.value <= 0)
            healthSlider.value -= (Time.deltaTime / healthFallRate) * 2f;
        else if (hungrySlider.value <= 0 || thirstSlider.value <= 0)
            healthSlider.value -= Time.deltaTime / healthFallRate;
        if(healthSlider.value <= 0)
            CharacterDeath();
        if (hungrySlider.value >= 0)
            hungrySlider.value -= Time.deltaTime / hungryFallRate;
        else if (hungrySlider.value <= 0)
            hungrySlider.value = 0;
        else if (hungrySlider.value >= maxHungry)
            hungrySlider.value = maxHungry;

        if (thirstSlider.value >= 0)
            thirstSlider.value -= Time.deltaTime / thirstFallRate;
        else if (thirstSlider.value <= 0)
            thirstSlider.value = 0;
        else if (thirstSlider.value >= maxThirst)
            thirstSlider.value = maxThirst;

    }
    /// <summary>
    /// The slider clamps the sum to its range, so a refill past the maximum set in Start is cut
    /// off.
    /// </summary>
    public void AddFood(int amount){
        hungrySlider.value += amount;
    }
    public void AddHealth(int amount){
        healthSlider.value += amount;
    }
    public void AddThirst(int amount){
        thirstSlider.value += amount;
    }

    /// <summary>
    /// Disabling the component halts Update, so Death runs once and the meters stop changing.
    /// </summary>
    private void CharacterDeath(){
        
        deathScript.Death();
        enabled = false;
    }
}
