/*
 * Text that announces a phase by sliding in and fading to opaque, with helpers that fade out its
 * parent or its grandparent overlay.
 */
using UnityEngine;

public class CurrPhaseDisplay : MonoBehaviour
{
    Color baseColor;

    // Use this for initialization
    void Start()
    {
        // Starts fully transparent so PhaseAnnounce can fade it in.
        baseColor = renderer.material.color;
        baseColor.a = 0;
        renderer.material.color = baseColor;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PhaseAnnounce(string text)
    {
        TextMesh t = (TextMesh)GetComponent(typeof(TextMesh));
        t.text = text;
        
        // MoveFrom starts the text at x -2 and slides it back while ColorTo raises alpha to 1,
        // both over 2 seconds.
        iTween.MoveFrom(gameObject, iTween.Hash("x", -2, "time", 2));
        iTween.ColorTo(gameObject, iTween.Hash("a", 1, "time", 2));
    }

    public void HideParent()
    {
        iTween.ColorTo(transform.parent.gameObject, iTween.Hash("a", 0, "time", 1));
    }

    public void HideOverlay()
    {
        // When the fade ends, DisableCollider is called on the grandparent object rather than on
        // this one.
        iTween.ColorTo(transform.parent.parent.gameObject, iTween.Hash("a", 0, "time", 1, "oncomplete", "DisableCollider", "oncompletetarget", transform.parent.parent.gameObject));
    }

    public void DisableCollider()
    {
        collider.enabled = false;
    }
}
