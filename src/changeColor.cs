using UnityEngine;
using UnityEngine.UI;

public class changeColor : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
		uiController.OnChangeColor += ChangeColor;
	}

	void OnDisable () {
		uiController.OnChangeColor -= ChangeColor;
	}

	void ChangeColor() {
		gameObject.GetComponent<Image>().color = hexToColor(saveManager.colorCodes [saveManager.selectedColor]);
	}
	
	/// <summary>
	/// Parses six hex digits as RGB, with optional alpha as digits seven and eight; "2D7469" gives
	/// r=45, g=116, b=105, a=255.
	/// </summary>
	public static Color hexToColor(string hex)
	{
		hex = hex.Replace ("0x", "");//in case the string is formatted 0xFFFFFF
		hex = hex.Replace ("#", "");//in case the string is formatted #FFFFFF
		byte a = 255;//assume fully visible unless specified in hex
		// Fewer than six digits left after stripping prefixes makes Substring throw.
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
		//Only use alpha if the string has enough characters
		if(hex.Length == 8){
			a = byte.Parse(hex.Substring(6,2), System.Globalization.NumberStyles.HexNumber);
		}
		return new Color32(r,g,b,a);
	}
}
