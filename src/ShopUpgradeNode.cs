/*
 * Shows one upgrade step as a solid block, loading a green material from Resources when bought and
 * a red one otherwise.
 */
using UnityEngine;

public class ShopUpgradeNode : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PaintNode(bool unlocked)
    {
        renderer.material = (unlocked) ? Resources.Load("Materials/SolidMats/SolidGreen") as Material : 
                                                       Resources.Load("Materials/SolidMats/SolidRed") as Material;
    }
}
