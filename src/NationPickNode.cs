/*
 * A clickable flag tile. PaintNation shows the nation's flag and links the tile to the controller.
 * PaintNationLocked shows a padlock, tilts the tile and marks it locked, so clicks on it are
 * ignored. Other clicks pass the tile itself to SelectNation.
 */
using UnityEngine;

public class NationPickNode : MonoBehaviour {

    public Nationality nation; //corresponding nation
    NationPickController npcontrol;
    bool isLocked;
    
	// Use this for initialization
	void Start () {
	
	}
	
    //menu node
    public void PaintNation(Nationality n, NationPickController c)
    {
        nation = n;
        renderer.material.color = Color.white;
        renderer.material.mainTexture = Resources.Load("Textures/Flags/" + n.flagTextureName, typeof(Texture2D)) as Texture2D;
        
        npcontrol = c;
        isLocked = false;
    }

    //shop node
    public void PaintNationLocked(Nationality n, NationPickController c)
    {
        nation = n;
        renderer.material.color = Color.white;
        renderer.material.mainTexture = Resources.Load("Textures/Flags/" + "padlock", typeof(Texture2D)) as Texture2D;
        transform.localRotation = Quaternion.Euler(-90, 0, 0);
 
        npcontrol = c;
        isLocked = true;
    }

	// Update is called once per frame
	void Update () {
	
	}
    
    void OnMouseDown()
    {
        // npcontrol is set only by the paint methods, so a tile must be painted before it is
        // clicked.
        if(!isLocked)
            npcontrol.SelectNation(this);
    }
}
