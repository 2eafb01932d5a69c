/*
 * Shows one nation's name on every listed TextMesh and its flag texture on a renderer.
 */
using UnityEngine;

public class ChampNationSplash : MonoBehaviour
{
    public TextMesh[] tms;
    public MeshRenderer ren;

    // Use this for initialization
    void Start()
    {
        // This only stops Update from running; SetNation still works when called.
        enabled = false;
    }

    public void SetNation(Nationality n)
    {
        foreach (TextMesh tm in tms)
            tm.text = n.name;

        ren.material.color = Color.white;
        ren.material.mainTexture = Resources.Load("Textures/Flags/" + n.flagTextureName, typeof(Texture2D)) as Texture2D;
        // The flag is tilted -90 on x and turned by the nation's own displayRotation on z.
        ren.transform.localRotation = Quaternion.Euler(-90, 0, n.displayRotation);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
