/*
 * Static color and transform utilities. ColorWithAlpha returns a copy of a color with only its
 * alpha replaced, and FlipLocalCoord negates one local position axis chosen by letter.
 */
using UnityEngine;
using System.Collections.Generic;


public class Helper {
	private static Dictionary<string, int> values;
	public static Color ColorWithAlpha(Color c, float a){
		c.a = a;
		return c;
	}
	
	public static void FlipLocalCoord(Transform t, string coord){
		// Any coord other than lowercase "x", "y" or "z" leaves the transform unchanged.
		switch(coord){
			case "x":
				t.localPosition = new Vector3(-t.localPosition.x, t.localPosition.y, t.localPosition.z);
		 		break;
			case "y":
				t.localPosition = new Vector3(t.localPosition.x, -t.localPosition.y, t.localPosition.z);
	 			break;
			case "z":
				t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, -t.localPosition.z);
	 			break;
		}
	}
}
