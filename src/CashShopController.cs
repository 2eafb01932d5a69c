/*
 * Runs the in-app purchase screen. Start starts the store binding, copies the saved cash status
 * and hides the offers that status already covers. RequestItem shows a wait overlay and asks the
 * store for an item. The transaction callbacks then fold the result into cashStatus, save it
 * through Global, refresh the panes and hide the overlay again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CashShopController : MonoBehaviour
{   
    public PaneController[] panes;
    public GameObject overlay;
    public TextMesh overlayTM;
    int cashStatus;

    private static Dictionary<string, int> numToStringMap;

    void Start()
    {
        StoreBinding.StartStore();
        cashStatus = Global.cashStatus;
        UpdateOfferStatus();
    }

    public void RequestItem(int num)
    {
        Debug.Log("Requesting item: " + num);
        ShowOverlayWithText("Contacting AppStore\nPlease wait");
        StoreBinding.RequestItem(num);
    }

    /// <summary>
    /// Combines the bought item with what is already owned. From status 0, item "0" gives 1 and
    /// item "1" gives 2. From any other status either item gives 3, and item "2" always gives 3.
    /// For example, status 2 plus response "0" ends at 3. Any other response leaves the status
    /// unchanged, but the panes are still refreshed and the overlay hidden.
    /// </summary>
    void TransactionSuccesful(string response)
    {
        switch (response)
        {
            case "0":
                if (cashStatus == 0)
                    cashStatus = 1;
                else
                    cashStatus = 3;
                break;
            case "1":
                if (cashStatus == 0)
                    cashStatus = 2;
                else
                    cashStatus = 3;
                break;
            case "2":
                cashStatus = 3;
                break;
        }
        UpdateOfferStatus();
        Global.UpdateCashStatus(cashStatus);
        Debug.Log("Transaction succesful");
        HideOverlay();
    }

    void TransactionCancelled()
    {
        Debug.Log("Transaction cancelled");
        HideOverlay();
    }

    void UserCantMakePayments()
    {
        Debug.Log("User cant make payments in AppStore");
    }

	// Update is called once per frame
	void Update () {
	    
	}

    void CallBackMethod(string s)
    {
        Debug.Log("RECEIVED CALLBACK FROM IOS: " + s);
    }

    /// <summary>
    /// Status 1 hides panes 0 and 2 and turns ads off. Status 2 hides panes 1 and 2. Status 3 hides
    /// all three and turns ads off. Status 0 or any other value hides nothing, so panes needs at
    /// least three entries.
    /// </summary>
    void UpdateOfferStatus()
    {
        switch (cashStatus)
        {
            case 1:
                panes[0].Hide();
                panes[2].Hide();
                AdBinding.DisableAd();
                break;
            case 2:
                panes[1].Hide();
                panes[2].Hide();
                break;
            case 3:
                panes[0].Hide();
                panes[1].Hide();
                panes[2].Hide();
                AdBinding.DisableAd();
                break;
        }
    }

    void LoadingProducts()
    {
        ShowOverlayWithText("Retrieving product info\nPlease wait");
    }

    void LoadedProducts()
    {
        HideOverlay();
    }

    /// <summary>
    /// The overlay is shown by making its local z positive and hidden by HideOverlay making it
    /// negative, so repeated calls of either one change nothing.
    /// </summary>
    void ShowOverlayWithText(string s)
    {
        Vector3 sLP = overlay.transform.localPosition;
        sLP.z = Mathf.Abs(sLP.z);
        overlay.transform.localPosition = sLP;
        overlayTM.text = s;
    }

    void HideOverlay()
    {
        Vector3 sLP = overlay.transform.localPosition;
        sLP.z = -Mathf.Abs(sLP.z);
        overlay.transform.localPosition = sLP;
    }
}
