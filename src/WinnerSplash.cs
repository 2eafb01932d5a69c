/*
 * Plays the championship win animation: the trophy arrives, the texts fade in, then the camera
 * shakes and particles play.
 */
using UnityEngine;

public class WinnerSplash : MonoBehaviour
{
    public GameObject trophy;
    public ParticleSystem particles;
    public TextMesh[] tms;

    void Awake()
    {
        // Replaces any array set in the inspector with all TextMeshes under this object.
        tms = GetComponentsInChildren<TextMesh>();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlaySplash()
    {
        // Flips local z to bring the splash into view. The trophy then grows from five times its
        // scale, spins and fades in over 3 seconds.
        Helper.FlipLocalCoord(transform, "z");
        iTween.ScaleFrom(trophy, trophy.transform.localScale*5, 3);
        iTween.RotateBy(trophy, new Vector3(0, 0, 2), 3);
        iTween.FadeFrom(trophy, 0, 3);
        foreach (TextMesh tm in tms)
        {
            // The texts stay transparent until 4 seconds in, then fade in over one second.
            iTween.FadeFrom(tm.gameObject, iTween.Hash("amount", 0f, "time", 1f, "delay", 4f));
        }
        // PartTwo runs at 3 seconds, just as the trophy animation ends.
        Invoke("PartTwo", 3);
    }

    void PartTwo()
    {
        iTween.ShakePosition(Camera.main.gameObject, new Vector3(0.1f, 0.1f, 0.1f), 3);
        particles.Play();
    }
}
