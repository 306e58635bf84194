/*
 * Fits the camera viewport to a 9:16 portrait aspect once at start, adding centred bars top and
 * bottom on narrower screens or left and right on wider ones.
 */
using UnityEngine;

public class viewPort : MonoBehaviour {

	// Use this for initialization
	void Start () {


		float targetaspect = 9.0f / 16.0f;
		
		float windowaspect = (float)Screen.width / (float)Screen.height;
		
		// Example: 1080×2400 gives 0.45 / 0.5625 = 0.8, so height 0.8 with 0.1 bars above and
		// below.
		float scaleheight = windowaspect / targetaspect;
		
		Camera camera = GetComponent<Camera>();
		
		if (scaleheight < 1.0f)
		{  
			Rect rect = camera.rect;
			
			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;
			
			camera.rect = rect;
		}
		else
		{
			float scalewidth = 1.0f / scaleheight;
			
			Rect rect = camera.rect;
			
			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;
			
			camera.rect = rect;
		}
		

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
