/*
 * Shows a reward panel and fills it with reward cards, each a copy of the rewardPrefab template
 * placed under rootReward. Every Reward method first writes the amounts onto the template's
 * giveRewardOnDisable component, then sets the shared image and texts, and clones the template
 * only after that, so the copy carries those values. The template is reused across calls, so each
 * method zeroes the kinds it does not grant. ShowPanel only sets the title and activates the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RewardPanel : MonoBehaviour
{
    public string RewardPanelStatus;
    public Text RewardStatus;
    public Transform rootReward;
    public GameObject rewardPrefab;
    public Image rewardImage;
    public Text rewardPrefabTittle;
    public Text rewardPrefabDesc;
    /// <summary>
    /// Taken from the object named "_GamePrefs"; each Reward method looks it up again, so they work
    /// even if called before Start has run.
    /// </summary>
    private GameSettings gamesettingscomponent;

    void Start()
    {
        gamesettingscomponent = GameObject.Find("_GamePrefs").GetComponent<GameSettings>();
        // The template stays hidden, so only the clones made by the Reward methods appear, each
        // one activated after it is parented.
        rewardPrefab.SetActive(false);
    }


    public void ShowPanel(string tittletext)
    {
        Debug.LogWarning("Showing reward panel " + tittletext);
        RewardStatus.text = tittletext;

        this.gameObject.SetActive(true);
    }

    public void RewardMoney(int quant)
    {
        gamesettingscomponent = GameObject.Find("_GamePrefs").GetComponent<GameSettings>();
        // Zeroing these stops an earlier call leaking into this card: after RewardGold(50), goldQ
        // would otherwise still be 50 here.
        rewardPrefab.GetComponent<giveRewardOnDisable>().inventoryQuant = 0;
        rewardPrefab.GetComponent<giveRewardOnDisable>().inventoryOrder = 0;
        rewardPrefab.GetComponent<giveRewardOnDisable>().goldQ = 0;
        rewardPrefab.GetComponent<giveRewardOnDisable>().moneyQ = quant;
        rewardImage.sprite = gamesettingscomponent.MoneySprite;
        rewardPrefabTittle.text = "Cash";
        rewardPrefabDesc.text = "You recived " + quant + " cash";

        // The clone is made after all fields are set, so it keeps this call's values even when the
        // template is changed again later.
        GameObject anItem = Instantiate(rewardPrefab) as GameObject;
        // Passing false keeps the clone's local layout values, so it fits under rootReward instead
        // of keeping its world position.
        anItem.transform.SetParent(rootReward.transform, false);
        anItem.SetActive(true);

    }

    public void RewardGold(int quant)
    {
        gamesettingscomponent = GameObject.Find("_GamePrefs").GetComponent<GameSettings>();
        rewardPrefab.GetComponent<giveRewardOnDisable>().inventoryQuant = 0;
        rewardPrefab.GetComponent<giveRewardOnDisable>().inventoryOrder = 0;
        rewardPrefab.GetComponent<giveRewardOnDisable>().moneyQ = 0;
        rewardPrefab.GetComponent<giveRewardOnDisable>().goldQ = quant;
        rewardImage.sprite = gamesettingscomponent.GoldSprite;
        rewardPrefabTittle.text = "Gold";
        rewardPrefabDesc.text = "You recived " + quant + " gold";

        GameObject anItem = Instantiate(rewardPrefab) as GameObject;
        anItem.transform.SetParent(rootReward.transform, false);
        anItem.SetActive(true);

    }


    public void RewardInventory(int order, int quant)
    {
        gamesettingscomponent = GameObject.Find("_GamePrefs").GetComponent<GameSettings>();
        rewardPrefab.GetComponent<giveRewardOnDisable>().goldQ = 0;
        rewardPrefab.GetComponent<giveRewardOnDisable>().moneyQ = 0;
        rewardPrefab.GetComponent<giveRewardOnDisable>().inventoryOrder = order;
        rewardPrefab.GetComponent<giveRewardOnDisable>().inventoryQuant = quant;
        // order indexes InventorySprites and must be in range; the sprite's asset name becomes the
        // title.
        rewardImage.sprite = gamesettingscomponent.InventorySprites[order];
        rewardPrefabTittle.text = gamesettingscomponent.InventorySprites[order].name;
        rewardPrefabDesc.text = quant + " x";

        GameObject anItem = Instantiate(rewardPrefab) as GameObject;
        anItem.transform.SetParent(rootReward.transform, false);
        anItem.SetActive(true);
    }

    public void RewardWeapons(int order)
    {
        gamesettingscomponent = GameObject.Find("_GamePrefs").GetComponent<GameSettings>();
        rewardPrefab.GetComponent<giveRewardOnDisable>().goldQ = 0;
        rewardPrefab.GetComponent<giveRewardOnDisable>().moneyQ = 0;
        rewardPrefab.GetComponent<giveRewardOnDisable>().inventoryOrder = 0;
        rewardPrefab.GetComponent<giveRewardOnDisable>().inventoryQuant = 0;
        rewardPrefab.GetComponent<giveRewardOnDisable>().weaponOrder = order;
        // order indexes WeaponSprites the same way, and the description is cleared because a
        // weapon has no quantity.
        rewardImage.sprite = gamesettingscomponent.WeaponSprites[order];
        rewardPrefabTittle.text = gamesettingscomponent.WeaponSprites[order].name;
        rewardPrefabDesc.text = "";


        GameObject anItem = Instantiate(rewardPrefab) as GameObject;
        anItem.transform.SetParent(rootReward.transform, false);
        anItem.SetActive(true);
    }

}
