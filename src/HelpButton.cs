/*
 * Help-screen button that calls the HelpController method named in methodName when clicked.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour
{
    HelpController control;
    public string methodName;

    void Start()
    {
        control = FindSceneObjectsOfType(typeof(HelpController))[0] as HelpController;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        // The method is looked up by name, so methodName must match a HelpController method.
        control.Invoke(methodName, 0);
    }
}
