/*
 * One upgrade track in the shop. Start reads the saved level from Global.player, keyed by the
 * object's name ("Control", "Spin", otherwise 0). It then builds nodeNum node blocks along x,
 * green where bought, and shows the gold. Upgrade pays, paints the next node, stores the new level
 * back by name, and refreshes the price and gold.
 */
using UnityEngine;

public class ShopUpgrade : MonoBehaviour {

    public int currentLevel; //starts at 0
    public int nextUpgradeCost;
    public float totalSpace; //for scaling
    public float padding;
    public int nodeNum = 1;
    public ShopUpgradeNode nodeTemplate;
    public string description;
    public DescriptionController descControl;
    public TextMesh goldTM;
    public TextMesh costTM;

    ShopUpgradeNode[] nodes;


	void Start () {
        switch (name)
        {
            case "Control":
                currentLevel = Global.player.upgradeControlLevel;
                break;
            case "Spin":
                currentLevel = Global.player.upgradeSpinningLevel;
                break;
            default:
                currentLevel = 0;
                break;

        }

        


        // Cost is 500 per next level plus 500: level 0 costs 1000 and level 2 costs 2000.
        nextUpgradeCost = (currentLevel + 1) * 500 + 500;
        nodes = new ShopUpgradeNode[nodeNum];

        for (int i = 0; i < nodeNum; i++)
        {
            ShopUpgradeNode sun = Instantiate(nodeTemplate) as ShopUpgradeNode;
            sun.transform.parent = transform;
            // The nodes are spread evenly from padding. With totalSpace 10 and nodeNum 5 they sit
            // at padding + 0, 2, 4, 6 and 8.
            sun.transform.localPosition = new Vector3(padding + (totalSpace*i/nodeNum), 0, 0);
            sun.name = "Upgrade " + i;
            // Node i is green once the level exceeds i; at level 2, nodes 0 and 1 are green.
            sun.PaintNode((currentLevel > i));
            nodes[i] = sun;
        }

        goldTM.text = Global.player.moneys + string.Empty;
	}
	
	// Update is called once per frame
	void Update () {

	}

    public bool CanUpgrade()
    {
        return  (currentLevel < nodeNum) && (Global.player.CanPay(nextUpgradeCost));
    }

    public void Upgrade()
    {
        // The level check comes first, so a full track never charges; a failed Pay leaves
        // everything unchanged.
        if(currentLevel < nodeNum && Global.player.Pay(nextUpgradeCost))
        {
            // The post-increment paints the node at the old level, which is the one just bought.
            nodes[currentLevel++].PaintNode(true);
            nextUpgradeCost = (currentLevel + 1) * 500 + 500;

            switch (name)
            {
                case "Control":
                    Global.player.upgradeControlLevel = currentLevel;
                    break;
                case "Spin":
                    Global.player.upgradeSpinningLevel = currentLevel;
                    break;
                default:
                    break;

            }
            RefreshPrice();
            UpdateMoneys();
        }
    }

    void OnMouseDown()
    {
        descControl.NewDesc(this);
        RefreshPrice();
    }

    public void UpdateMoneys()
    {
        goldTM.text = Global.player.moneys + string.Empty;
    }

    void RefreshPrice()
    {
        // The price shows until the last node is bought and is hidden once the track is full.
        if (currentLevel < nodeNum)
        {
            costTM.text = "Cost: " + nextUpgradeCost + " G";
            costTM.renderer.enabled = true;
        }
        else
        {
            costTM.renderer.enabled = false;
        }
    }
}
