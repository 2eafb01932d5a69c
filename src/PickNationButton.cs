/*
 * Button whose parent starts shifted off to the side and slides in once Show is called; only then
 * does a click load the championship scene.
 */
using UnityEngine;

public class PickNationButton : MonoBehaviour
{
    bool hidden = true;
    int offset = 10;

    void Start()
    {
        // Shifts the parent 10 units along x at start.
        transform.parent.position = new Vector3(transform.parent.position.x + offset, transform.parent.position.y, transform.parent.position.z);
    }

    public void Show()
    {
        if (hidden)
        {
            // The hidden flag makes Show slide the parent back only once.
            iTween.MoveBy(transform.parent.gameObject, iTween.Hash("x", -offset, "time", 1));
            hidden = false;
        }
    }

    void OnMouseDown()
    {
        if (!hidden)
            Application.LoadLevel("ChampionshipScene");
    }
}
