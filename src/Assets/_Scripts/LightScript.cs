using UnityEngine;

public class LightScript : MonoBehaviour {

	public float noiseTimeSpeed; // Controls the speed at which our perlin noise evolves.
	private Light myLight; // Used to add color to our Light.
	private float redOffset, greenOffset, blueOffset; // We need individual color values to determine what red, green, and blue become over time, respectivly.
	private float noiseTime; // The foundational part to our perlin noise.
	
	// Use this for initialization
	void Start () {
		// Update writes to this Light without a check, so the object needs a Light component.
		myLight = GetComponent<Light>(); // Get the Component/attribute of Light, since that is the class name we are using here. Set our myLight object to the result.
		redOffset = Random.Range(-1000f, 1000f); // Random offsets determine different values through time, but can be too different when they are added to noiseTime, since they won't have a mutual source.
		greenOffset = Random.Range(-1000f, 1000f); // So, we offset the offsets, wooooOOOOoow.
		blueOffset = Random.Range(-1000f, 1000f);
	}
	
	// Update is called once per frame
	void Update () {
		// All three channels share noiseTime, and their separate random offsets make them drift
		// apart.
		float red = Mathf.PerlinNoise(noiseTime + redOffset, 0); // The first parameter will be our changing noise, and the second one will be our offset.
		// Example: noise 0.5 maps to 0.5. Each channel stays between 0.4 and 0.6, so the light
		// stays near grey.
		red = MyMath.Map(red, 0, 1, 0.4f, 0.6f); // Using my own static Map() method, we map this value to a new range, as we don't need it to go to 1. We need it to range from 0.4 to 0.6, so it doesn't go too dark, or too bright.
		float green = Mathf.PerlinNoise(noiseTime + greenOffset, 0); // Identical to the red value, besides our greenOffset is being used this time.
		green = MyMath.Map(green, 0, 1, 0.4f ,0.6f);
		float blue = Mathf.PerlinNoise(noiseTime + blueOffset, 0); // Identical to the red and green values, mentioned prior. The blueOffset is being used here.
		blue = MyMath.Map(blue, 0, 1, 0.4f ,0.6f);

		Color lightColor = new Color(red, green, blue); // In Unity C#, we can create a new color by passing in RGB 0 to 1 values, and set it to variable we will use for our light color.
		myLight.color = lightColor; // Finally, we can set our myLight components' color attribute, to our color we created after manipulating perlin noise values.

		// This advances per frame, so the colour changes faster at higher frame rates.
		noiseTime += noiseTimeSpeed; // Lets not forget to increase noise time every Update frame, to add a nice touch of variability.
	}
}
