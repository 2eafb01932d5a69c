/*
 * The pulsing marker on the chosen flag. Start records the home position and full scale, then
 * shrinks the marker to a fifth. MoveToAndPlay stops any tween, jumps to the given spot, resets
 * scale and alpha, and starts Pulse. Reset stops the tweens and returns the marker home.
 */
using UnityEngine;

public class Pulser : MonoBehaviour {

    Vector3 initialScale;
    Vector3 endScale;
    Vector3 initialPos;

    public float speed = 1;
	// Use this for initialization
	void Start () {
        initialPos = transform.position;
        initialScale = transform.localScale;
        endScale = initialScale / 5;

        transform.localScale = endScale;

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //prepare and reset thing
    public void Reset()
    {
            transform.position = initialPos;
        iTween.Stop(gameObject);
    }

    public void Pulse()
    {
        // Scale loops over 2*speed while alpha ping-pongs over speed, so there is one fade in and
        // out per growth. With speed 1 the marker grows for 2 s while alpha rises for 1 s and
        // falls for 1 s.
        iTween.ScaleTo(gameObject, iTween.Hash("x", initialScale.x, "y", initialScale.y, "z", initialScale.z, "time", 2 * speed, "easetype", iTween.EaseType.easeOutSine, "looptype", iTween.LoopType.loop));
        iTween.ColorTo(gameObject, iTween.Hash("a", 1f, "time", speed, "easetype", iTween.EaseType.easeOutSine, "looptype", iTween.LoopType.pingPong));
    }

    public void MoveToAndPlay(Vector3 pos)
    {
        iTween.Stop(gameObject);
        transform.position = pos;
        transform.localScale = endScale;
        Color c = renderer.material.color;
        c.a = 0;
        renderer.material.color = c;

        // Pulse starts on a later frame, not in the same call as the Stop above.
        Invoke("Pulse", 0.001f);
    }
}
