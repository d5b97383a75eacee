using UnityEngine;

public class TextureScript : MonoBehaviour 
{
	float offset;

	public Material [] materials;

	// Update is called once per frame
	void Update () 
	{
		// This advances per frame, not per second, so the scrolling speed follows the frame rate.
		offset += 0.00005f;

		for(int i = 0; i < materials.Length; i++)
		{
			materials[i].SetTextureOffset("_MainTex", new Vector2(offset, 0));
		}
	}
}
