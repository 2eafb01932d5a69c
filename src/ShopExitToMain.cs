/*
 * On click, saves the player's data and fades to the main menu; it needs a SceneFade on the same
 * object.
 */
using UnityEngine;

public class ShopExitToMain : MonoBehaviour {

    public ShopExitToMain()
    {

    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        Global.player.Save();
        GetComponent<SceneFade>().FadeOutAndLoad("MainMenu");
    }
}
