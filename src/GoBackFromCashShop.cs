using UnityEngine;

public class GoBackFromCashShop : MonoBehaviour
{   

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        // Takes the first SceneFade in the scene, so at least one must exist or the indexing
        // throws before the null check.
        SceneFade fader = FindSceneObjectsOfType(typeof(SceneFade))[0] as SceneFade;
        if (fader)
            fader.FadeOutAndLoad("MainMenu");
        else
            Application.LoadLevel("MainMenu");
        // Reset after starting the load so the return scene is cleared on leaving the shop.
        Global.jumpedToShopFromScene = -1;
    }
}
