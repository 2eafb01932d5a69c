using UnityEngine;

public class GoToCashShop : MonoBehaviour
{   

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        // Stores the current scene index before leaving, so the shop knows where it was entered
        // from.
        Global.jumpedToShopFromScene = Application.loadedLevel;
        // Indexing the first result throws if the scene has no SceneFade at all.
        SceneFade fader = FindSceneObjectsOfType(typeof(SceneFade))[0] as SceneFade;
        if (fader)
            fader.FadeOutAndLoad("CashShopScene");
        else
            Application.LoadLevel("CashShopScene");
    }
}
