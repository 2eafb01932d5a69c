/*
 * Shows a two-line tie message: PlayTie moves the text forward and fades it in, Hide fades it out
 * two seconds later, and a second after that MoveToBack returns it.
 */
using UnityEngine;

public class TieTextController : MonoBehaviour {
	
	public TextMesh main = null;
	public TextMesh detail = null;
	
	// Use this for initialization
	void Start () {
		// Starts fully transparent so the text stays hidden until PlayTie fades it in.
		this.main.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		this.detail.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void PlayTie(int totalBalls){
		// Negating z moves the text to the mirrored depth; MoveToBack negates it again, so each
		// PlayTie must be followed by its MoveToBack.
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -transform.localPosition.z);
		detail.text = "Match extended to " + totalBalls + " shots";
		
		iTween.ScaleFrom(main.gameObject, main.transform.localScale / 10.0f, 1.0f);
		iTween.FadeTo(main.gameObject, 1.0f, 1.0f);
		iTween.ScaleFrom(detail.gameObject, main.transform.localScale / 10.0f, 1.0f);
		iTween.FadeTo(detail.gameObject, 1.0f, 1.0f);
		
		Invoke("Hide", 2.0f);
	}
	
	private void Hide(){
		iTween.FadeTo(this.main.gameObject, 0.0f, 1.0f);
		iTween.FadeTo(this.detail.gameObject, 0.0f, 1.0f);
		
		Invoke("MoveToBack", 1.0f);
	}
	
	private void MoveToBack(){
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -transform.localPosition.z);
	}
}
