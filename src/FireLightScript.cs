/*
 * Flickers a light each frame by sampling Perlin noise at a random x and the current time, then
 * mapping it between minIntensity and maxIntensity.
 */
using UnityEngine;
using System;

public class FireLightScript : MonoBehaviour {
    public Light fireLight;
    private float random;
    public float minIntensity = 0.25f;
    public float maxIntensity = 0.5f;	
    
    void Update () {
        random = UnityEngine.Random.Range (0.0f, 150.0f);
        float noise = Mathf.PerlinNoise (random, Time.time);
        // Lerp clamps the noise to 0..1, so with the defaults the intensity stays between 0.25 and
        // 0.5.
        fireLight.GetComponent<Light>().intensity = Mathf.Lerp(minIntensity, maxIntensity, noise);
    }
}
