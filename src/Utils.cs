/*
 * Scales coordinates from an 800 by 480 reference to the current screen size. percX and percY
 * compute the same as getX and getY. Example: getX(400) on a 1920-wide screen gives 0.5 × 1920 =
 * 960.
 */
using UnityEngine;

public class Utils {
	private const float c_screenWidth = 800.0f;
	private const float c_screenHeight = 480.0f;

	public static float getX (float valX) {
		float percent = (valX/c_screenWidth)*100.0f;
		return (percent/100.0f)*Screen.width;
	}

	public static float getY (float valY) {
		float percent = (valY/c_screenHeight)*100.0f;
		return (percent/100.0f)*Screen.height;
	}

	public bool isBackKeyPressed () {
		return (Input.GetKeyDown (KeyCode.Escape));
	}

	public static float percX(float valX){
		float percent = (valX/c_screenWidth)*100.0f;
		return (percent/100.0f)*Screen.width;
	}

	public static float percY(float valY){
		float percent = (valY/c_screenHeight)*100.0f;
		return (percent/100.0f)*Screen.height;
	}
}
