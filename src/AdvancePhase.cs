/*
 * Forwards a mouse click on this object to the global championship's AdvancePhase call.
 */
using UnityEngine;

public class AdvancePhase : MonoBehaviour
{
    void OnMouseDown()
    {
        Global.championship.AdvancePhase();
    }
}
