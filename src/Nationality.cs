/*
 * Describes one national team: display name, texture names, sock color, display rotation and a
 * number used as its Global.nations index.
 */
using UnityEngine;

public class Nationality {
	public string name;
	public string shortName;
	public string flagTextureName;
	public string uniformTextureName;
	public int num;
	public float displayRotation;
	public Color sockColor;
	
	/// <summary>
	/// num -1 marks an empty placeholder, which isEmpty detects.
	/// </summary>
	public Nationality() {
		this.num = -1;
	}
	
	public Nationality(string n, string f, string u, float rot, Color c) {
		name = n;
		flagTextureName = f;
		uniformTextureName = u;
		
		this.num = Global.currentNationNum++;
		this.shortName = f;
		this.displayRotation = rot;
		this.sockColor = c;
	}

	public bool isEmpty() {
		return (this.num == -1);
	}
}
