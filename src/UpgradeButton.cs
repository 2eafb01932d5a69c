/*
 * The shop's buy button. A click asks the description controller to upgrade the current selection.
 * Toggle shows or hides the mesh, collider and child text together, so a hidden button cannot be
 * clicked.
 */
using UnityEngine;

public class UpgradeButton : MonoBehaviour {

    public DescriptionController descControl;
    TextMesh tm;
	
	// Use this for initialization
	void Awake () {
        // Fetched in Awake so tm is ready even if Toggle is called before this object's Start.
        tm = GetComponentInChildren<TextMesh>();
	}

    void Start()
    {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        descControl.UpgradeCurrent();
    }


    public void Toggle(bool show)
    {
        if (show)
        {
            renderer.enabled = true;
            collider.enabled = true;
            tm.renderer.enabled = true;
        }
        else
        {
            renderer.enabled = false;
            collider.enabled = false;
            tm.renderer.enabled = false;
        }
        
    }
}
