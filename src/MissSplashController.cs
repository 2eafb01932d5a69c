/*
 * Plays the miss splash. The text bounces in, and the ball anchor scales and fades in over 2 s.
 * The whole object then fades out over 2 s. Hide runs 2.5 s later: it parks the splash, restores
 * full alpha and pauses the ball anchor's tweens until the next play.
 */
using UnityEngine;

public class MissSplashController : MonoBehaviour {

    public TextMesh text;
    public Transform ballAnchor;
    public Transform mainAnchor;
    
    private bool isPlaying;
    
    void Start () {
        Invoke("Hide", 0.01f);
    }
    
    public void PlaySplash() {
        if (!isPlaying) {
            isPlaying = true;
            // Resumes ball tweens that Hide paused.
            iTween.Resume(ballAnchor.gameObject);
            transform.localPosition = mainAnchor.localPosition;
            iTween.MoveFrom(text.gameObject, iTween.Hash("x", 1, "time", 2, "easetype", iTween.EaseType.easeOutElastic, "islocal", true));
            iTween.ScaleFrom(ballAnchor.gameObject, ballAnchor.localScale*5, 2);
            iTween.FadeFrom(ballAnchor.gameObject, 0, 2);
            Invoke("FadeOut", 2f);
        }
    }
    
    private void FadeOut(){
        iTween.FadeTo(this.gameObject, 0, 2);
        Invoke("Hide", 2.5f);
    }
    
    private void Hide(){
        transform.localPosition = new Vector3(mainAnchor.localPosition.x, mainAnchor.localPosition.y, -2);
        enabled = false;
        isPlaying = false;
        // Snaps alpha back to 1 while parked, so the next play's fades start from a visible
        // object.
        iTween.FadeTo(this.gameObject, 1, 0);
        iTween.Pause(ballAnchor.gameObject);
    }
}
