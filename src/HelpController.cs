/*
 * Pages through help panes by flipping their local z, keeps a "current/total" page label and
 * returns to the main menu.
 */
using UnityEngine;

public class HelpController : MonoBehaviour
{
    public Transform[] panes;
    public TextMesh tm;
	SceneFade fader;
    int maxPages;
    /// <summary>
    /// Pages are counted from 1, so page n is panes[n - 1].
    /// </summary>
    int currentPage = 1;

    void Awake()
    {
        fader = GetComponent<SceneFade>();
        maxPages = panes.Length;
    }

    void Start()
    {
        tm.text = currentPage + "/" + maxPages;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Flips the current pane and the next one, then moves forward. On the last page it flips the
    /// last pane and the first one instead and wraps to page 1. For example, with 3 panes, page 3
    /// flips panes[2] and panes[0].
    /// </summary>
    void NextPageAction()
    {
        if (currentPage < maxPages)
        {
            Helper.FlipLocalCoord(panes[currentPage - 1], "z");
            Helper.FlipLocalCoord(panes[currentPage++], "z");
        }
        else//or we can just go back
        {
            Helper.FlipLocalCoord(panes[maxPages-1], "z");
            Helper.FlipLocalCoord(panes[0], "z");
            currentPage = 1;
        }

        tm.text = currentPage + "/" + maxPages;
    }

    void BackToMainAction()
    {
        fader.FadeOutAndLoad("MainMenu");
    }
}
