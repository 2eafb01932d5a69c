/*
 * Main-menu button that calls the MMController method named in methodName and plays the click
 * sound.
 */
using UnityEngine;

public class MMButton : MonoBehaviour
{
    public string methodName;

    MMController control;
    float initialX;
	// Use this for initialization
	void Start ()
	{
        control = FindSceneObjectsOfType(typeof(MMController))[0] as MMController;
        initialX = transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    void Reset()
    {
        transform.localPosition = new Vector3(initialX, transform.localPosition.y, transform.localPosition.z);
    }

    void OnMouseDown()
    {
        // Clicks are ignored until the controller reports readyForInput, and no sound plays for an
        // ignored click.
        if (control.readyForInput)
        {
            control.Invoke(methodName, 0);
            control.clickSound.Play();
        }
    }
}
