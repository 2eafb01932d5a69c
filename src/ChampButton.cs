/*
 * Menu button for the championship screen that plays the controller's click sound and calls the
 * controller method named in methodName.
 */
using UnityEngine;

public class ChampButton : MonoBehaviour
{
    public string methodName;

    private ChampScreenController control;
    private float initialX;

    // Use this for initialization
    void Start()
    {
        // Takes the first ChampScreenController found in the scene.
        control = FindSceneObjectsOfType(typeof(ChampScreenController))[0] as ChampScreenController;
        initialX = transform.localPosition.x;
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Puts the button back at the x it had when Start ran.
    /// </summary>
    void Reset()
    {
        transform.localPosition = new Vector3(initialX, transform.localPosition.y, transform.localPosition.z);
    }
	
    void OnMouseDown()
    {
        control.clickSound.Play();
        // Invoke with zero delay calls the method by its name string, so methodName must match a
        // controller method exactly.
        control.Invoke(methodName, 0);
    }
}
