/*
 * Shows the end-of-match results. PlayOverlay reads Global.matchInfo, fills each TextMesh line and
 * colors the result green or red. It then fades a backdrop plane in and staggers the entrance of
 * each line with iTween.
 */
using UnityEngine;

public class EndgameOverlayController : MonoBehaviour {
    
    public TextMesh title;
    public TextMesh result;
    public TextMesh goals;
    public TextMesh defenses;
    public TextMesh misses;
    public TextMesh opponent;
    public TextMesh moneys;
    public TextMesh goback;
    
    public GameObject plane;
    
    float displacement;
    
    private void Awake() {
        
    }
    
    private void Start () {
        // Starts the backdrop fully transparent so the later FadeTo to 0.8 fades it in.
        plane.renderer.material.color = new Color(0,0,0,0);
    }
    
    private void Update () {
    }
    
    public void PlayOverlay() {
        // Flips the sign of z. For example, -2 becomes 2, so calling this twice flips it back.
        transform.localPosition = new Vector3(0, 0, -transform.localPosition.z);
        
        MatchInfo matchInfo = Global.matchInfo;
        
        // results
        if (matchInfo.matchWonByPlayer) {
            result.text = "YOU WON!";
            // Swaps in a font material loaded by path. The material must exist under Resources, or
            // the cast yields null.
            result.renderer.material = Resources.Load("Materials/FontMaterials/MainFontGreen") as Material;
        }
        else {
            result.text = "YOU LOST!";
            result.renderer.material = Resources.Load("Materials/FontMaterials/MainFontRed") as Material;
        }
        // The spaces pad the label from the number in the rendered text.
        goals.text = "Goals           " + matchInfo.ballsGoal;
        defenses.text = "Defenses           " + matchInfo.ballsDefended;
        misses.text = "Misses           " + matchInfo.ballsMissed;
        opponent.text = "Opponent's score           " + matchInfo.opponentGoals;
        moneys.text = "Earned money           " + matchInfo.rewardedMoneys;
        
        
        // plane
        iTween.FadeTo(plane, 0.8f, 2f);
        
        // title
        iTween.ScaleFrom(result.gameObject, iTween.Hash("scale", (result.transform.localScale/10f), "time", 1f, "delay", 0.5f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        
        // others
        iTween.MoveFrom(goals.gameObject, iTween.Hash("x", 1, "time", 1f, "delay", 1f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        // Each stat line slides in from x + 1 local, starting 0.5 s after the one above it: goals
        // at 1 s through money at 3 s. The goback line then comes in along z at 3.5 s.
        iTween.MoveFrom(defenses.gameObject, iTween.Hash("x", 1, "time", 1f, "delay", 1.5f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        iTween.MoveFrom(misses.gameObject, iTween.Hash("x", 1, "time", 1f, "delay", 2f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        iTween.MoveFrom(opponent.gameObject, iTween.Hash("x", 1, "time", 1f, "delay", 2.5f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        iTween.MoveFrom(moneys.gameObject, iTween.Hash("x", 1, "time", 1f, "delay", 3f, "easetype", iTween.EaseType.easeOutBack, "islocal", true));
        iTween.MoveFrom(goback.gameObject, iTween.Hash("z", 1.2f, "time", 1f, "delay", 3.5f, "easetype", iTween.EaseType.easeOutSine, "islocal", true));
    }
    
    /// <summary>
    /// Moves the transform one unit to the left in local space.
    /// </summary>
    private void ShiftLeft(Transform t){
        Vector3 pos = t.localPosition;
        pos.x--;
        t.localPosition = pos;
    }
}
