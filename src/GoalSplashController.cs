/*
 * Plays the goal celebration. The texts drop in one by one, then the ball scales and fades in. At
 * 2 s particles burst and the camera shakes. FadeOut follows at 3 s and Hide at 4.5 s, which
 * clears isPlaying for the next play.
 */
using UnityEngine;

public class GoalSplashController : MonoBehaviour {

    public GameObject[] texts;
    
    public GameObject ball;
    public GameObject patches;
    
    public Transform anchorPoint;
    
    private Vector3 initialScale;
    private Vector3 fromScale;
    
    private Vector3 initialPosition;
    
    public ParticleSystem particles;
    
    private bool isPlaying;
    
    private Color initialColor;
    private Color initialBallColor;
    private Color initialPatchesColor;
    
    public GameObject mainCam;
      
    void Start () {
        // Only texts[0]'s scale and color are sampled. Every text is reset to them, so the texts
        // are expected to match.
        initialScale = texts[0].transform.localScale;
        fromScale = initialScale * 10;
        initialColor = texts[0].renderer.material.color;
        // Stores the colors with zero alpha. Every play then starts transparent and fades up to 1.
        initialColor.a = 0f;
        initialBallColor = ball.renderer.material.color;
        initialBallColor.a = 0f;
        initialPatchesColor = patches.renderer.material.color;
        initialPatchesColor.a = 0f;
        patches.renderer.material.color = initialPatchesColor;
        Hide();
    }
    
    public void PlaySplash() {
        if (!isPlaying) {
            transform.localPosition = anchorPoint.localPosition;
            enabled = true;
            isPlaying = true;
            
            for(int i = 0; i < texts.Length; i++){
                texts[i].transform.localScale = fromScale;
                texts[i].renderer.material.color = initialColor;
                
                // Staggers by a quarter second per index. For example, texts[0] starts at 0 s and
                // texts[2] at 0.5 s.
                iTween.FadeTo(texts[i], iTween.Hash("amount", 1, "time", 0.5f, "delay", i/4f));
                iTween.ScaleTo(texts[i], iTween.Hash("scale", initialScale, "time", 0.5f, "delay", i/4f));
            }    
                
            ball.renderer.material.color = initialBallColor;
            
            // The ball grows from scale 5 while fading in, from 1 s to 2 s. The hit effects are
            // timed for that moment.
            iTween.ScaleFrom(ball, iTween.Hash("scale", Vector3.one*5, "time", 1f, "delay", 1f, "easetype", iTween.EaseType.linear));
            iTween.FadeTo(ball, iTween.Hash("amount", 1, "time", 1f, "delay", 1f, "easetype", iTween.EaseType.linear));
            
            Invoke("BallHit", 2f);
            Invoke("CamShake", 2f);
        }
    }
    
    private void BallHit() {
        particles.Play();
        Invoke("FadeOut", 1f);
    }
    
    private void CamShake() {
        iTween.ShakePosition(mainCam, new Vector3(0.5f, 0.5f, 0.5f), 1f);
    }
    
    private void FadeOut() {
        particles.Stop();
        foreach(GameObject t in texts){
            iTween.FadeTo(t, 0, 1);
        }
        iTween.FadeTo(ball, 0, 1);
        
        // Hide runs 1.5 s after the fades start, once they have finished.
        Invoke("Hide", 1.5f);
    }
    
    private void Hide(){
        // Parks the splash at z = -2 at the anchor's x and y. PlaySplash moves it back to the
        // anchor.
        transform.localPosition = new Vector3(anchorPoint.localPosition.x, anchorPoint.localPosition.y, -2);
        enabled = false;
        isPlaying = false;
    }
}
