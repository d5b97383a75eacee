using UnityEngine;

public class CandyCornArrayScript : MonoBehaviour {

	public GameObject candyCorn; // The prefab we will be instantiating. Duh.
	public GameObject myFloor; // Our floor, that will scale itself to the array size.
	public int arraySizeX, arraySizeY; // The dimensions of our array of candy corns. This way, we can make a square.
	public float distanceApart; // How far apart the candy corns will be. This is then multiplied by arraySizeX and Y to determine our total area.
	
	public float minimumSize, maximumSize; // The candy corn model size will vary depending on perlin noise. We will set these values to control how big or small it will get.
	public float noiseTimeSpeed, noiseOffsetSpeed; // Controls the speed at which our perlin noise evolves. noiseTimeSpeed changes time, and noiseOffsetSpeed is how different each candy corn will sound to each other.
	private float xAddition, yAddition; // We have to set our noise time to a value first, and then add this value at certain camera frames. We don't want it to be constantly 3233.423 every frame.
	private GameObject [,] candyCorns; // This is our array of candy corn GameObjects.
	private float noiseTime; // This is the value where we set our staring noise time to.

	// Use this for initialization
	void Start () {
		// We need to find out what the scale of a floor should be so that it matches with the dimensions of our candy corn array.
		float myFloorScaleX = arraySizeX * distanceApart * 0.1f; // I divide by ten, since a scale of 1 on the floor is the equivelent of it being 10 units wide.
		float myFloorScaleY = arraySizeY * distanceApart * 0.1f;
		myFloor.transform.localScale = new Vector3(myFloorScaleX, 1f, myFloorScaleY); // We only need it to be flat, hence why the middle scale value is 1.
		
		// Example: arraySizeX 5 and distanceApart 2 give 4, so the columns sit at -4, -2, 0, 2 and
		// 4 around the parent.
		float positionCalculatorX = (arraySizeX-1)*distanceApart / 2; // Used for the for loop that creates our array. This determines the mid point of the array, since the mid point is where the candyCorns will be positioned at 0,0,0 by default.
		float positionCalculatorY = (arraySizeY-1)*distanceApart / 2; 

		// Update reads every cell of this grid, so the array sizes must not change after Start.
		candyCorns = new GameObject[arraySizeX, arraySizeY];
		for (int i = 0; i < arraySizeX; i++) {
			for (int j = 0; j < arraySizeY; j++) {
				float xPos = (i*distanceApart) - positionCalculatorX; // arraySize * distance apart determines how long the arrays legth or depth is, but we want the middle to be at the center of the x-axi.
				float yPos = (j*distanceApart) - positionCalculatorY; // So, calculate the middle, and subtract it from arraySize * distanceApart to have it at the center.
				
				candyCorns[i, j] = Instantiate(candyCorn) as GameObject; // Since our candyCorns[] array is filled with GameObjects, we instantiate our candyCorn, and cast it to type GameObject.
				candyCorns[i,j].transform.parent = transform; // Lets make our CandyCornArray the parents of all the candy corns.
				// The prefab must carry a CandyCornScript, because its fields are set here without
				// a check.
				CandyCornScript ccs = candyCorns[i,j].GetComponent<CandyCornScript>(); // We need to use the CandyCornScript to set certain values later on in the game. To access said script, lets grab its component.
				ccs.minimumSize = minimumSize; // Set our min and max sizes. We will use the noise to determine how big or small each candy corn will become.
				ccs.maximumSize = maximumSize; 
				candyCorns[i, j].transform.localEulerAngles = new Vector3(270, 0, 0); // We need to rotate our candy corn because it is a 3D model, and we need it to go up.
				// This height does not last, because CandyCornScript overwrites localPosition.y
				// every frame from its own scale.
				candyCorns[i,j].transform.localPosition = new Vector3(xPos, transform.localPosition.y, yPos); // We want to set the x and y earlier calculated, but our z position as the parent GameObject.
			}
		}

		// With int arguments Random.Range returns a whole number from -1000 to 999, so the grids
		// of separate instances sample different areas of the noise.
		xAddition = Random.Range(-1000, 1000);
		yAddition = Random.Range(-1000, 1000);
	}
	
	// Update is called once per frame
	void Update () {
		// The offsets restart at zero each frame. Example: with noiseOffsetSpeed 0.1, cell (3, 2)
		// samples 0.3 and 0.2 plus the shared time and additions.
		float xOffset = 0;
		for (int i = 0; i < arraySizeX; i++) {
			float yOffset = 0;
			for (int j = 0; j < arraySizeY; j++) {
				float noise = Mathf.PerlinNoise(xOffset + noiseTime + xAddition, yOffset + noiseTime + yAddition); // We need to add xOffset and yOffset along with noiseTime and our respective Additions to be unique.
				CandyCornScript ccs = candyCorns[i, j].GetComponent<CandyCornScript>(); // Grabbing our candy corn's CandyCornScript again.
				ccs.noisedValue = noise; // Finally, setting our candyCorn's CandyCornScript's noise value to the new perlin noise.
				yOffset += noiseOffsetSpeed; // Increase the y offset by the noiseOffsetSpeed, so each candyCorn will have a different noise value.
			}
			xOffset += noiseOffsetSpeed; // Lets also incrementally increase our x offset by the noise offset speed to determine how different each candyCorn will sound to one another.
		}

		// This advances once per frame, not per second, so the animation runs faster at higher
		// frame rates.
		noiseTime += noiseTimeSpeed; // This will always be updated regardless of if its in the for loop or not.
	}
}
