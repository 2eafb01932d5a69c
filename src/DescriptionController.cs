/*
 * The shop's description panel. Clicking an upgrade calls NewDesc, which stores the upgrade, shows
 * its text and shows the buy button only if CanUpgrade holds. UpgradeCurrent buys one level and
 * checks the button again, hiding it while nothing is chosen.
 */
using UnityEngine;

public class DescriptionController : MonoBehaviour {

    public TextMesh descriptionName;
    public TextMesh descriptionText;
    public GameObject descriptionPlane;
    private ShopUpgrade selectedUpgrade;
    public UpgradeButton upgradeButton;
	
	void Start () 
    {
        descriptionName.text = string.Empty;
        descriptionText.text = "Select an upgrade";
	}
	
	void Update () 
    {
	
	}

    public void NewDesc(ShopUpgrade su)
    {
        selectedUpgrade = su;
        descriptionName.text = su.name;
        descriptionText.text = su.description;
        upgradeButton.Toggle(selectedUpgrade.CanUpgrade());
    }

    public void UpgradeCurrent()
    {
        // Uses Unity's object truth test, so nothing is bought before any upgrade has been chosen.
        if (selectedUpgrade)
            selectedUpgrade.Upgrade();

        upgradeButton.Toggle(selectedUpgrade && selectedUpgrade.CanUpgrade());
    }
}
