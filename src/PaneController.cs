/*
 * One purchasable offer pane in the cash shop: a click requests item num, and Hide removes it from
 * view and input.
 */
using UnityEngine;

public class PaneController : MonoBehaviour {

    private CashShopController control;
    Transform[] transforms;

    public int num;

	// Use this for initialization
    void Awake()
    {
        // GetComponentsInChildren includes this object's own Transform as well as its children's.
        transforms = GetComponentsInChildren<Transform>();
        control = FindSceneObjectsOfType(typeof(CashShopController))[0] as CashShopController;
    }

	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void OnMouseDown()
    {
        control.RequestItem(num);
    }

    /// <summary>
    /// Turns off every renderer in the pane and its collider, so a hidden pane cannot be clicked
    /// again.
    /// </summary>
    public void Hide()
    {
        foreach (Transform t in transforms)
        {
            t.renderer.enabled = false;
        }
        renderer.enabled = false;
        collider.enabled = false;
    }
}
