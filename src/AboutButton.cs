using UnityEngine;

public class AboutButton : MonoBehaviour
{
    /// <summary>
    /// SceneFade must sit on this same object.
    /// </summary>
    SceneFade fader;
	// Use this for initialization
	void Start ()
	{
        fader = GetComponent<SceneFade>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void OnMouseDown()
    {
        fader.FadeOutAndLoad("MainMenu");
    }
}
