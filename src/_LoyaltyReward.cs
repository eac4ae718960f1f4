/*
 * Grants a daily reward as soon as its object is enabled. It picks a DayRewardCustom entry for the
 * days played, passes each non-zero money, gold and inventory amount to the RewardPanel held by
 * the Canvas's levelHolder, shows that panel and then disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One day's reward; a zero in any field means that kind of reward is not sent to the panel.
/// </summary>
[System.Serializable]
public class DayRewardCustom
{
    public int MoneyReward;
    public int GoldReward;
    public int InventoryReward;
    public int InventoryQuant;
}

public class LoyaltyReward : MonoBehaviour {

    public int CurrentDay;
    public Text titleText;
    public GameObject moneyPanel;
    public Text MoneyReward;
    public GameObject goldPanel;
    public Text GoldReward;
    public GameObject inventoryPanel;
    public Text inventoryText;
    public Image inventoryImage;
    public Sprite[] inventorySprites;

    public DayRewardCustom[] Days;


    void OnEnable()
    {
        // Past the end of the table a random day is drawn. The integer Random.Range excludes its
        // maximum, so with 8 entries it returns 1 to 6 and never picks day 0 or the last day.
        if(GamePrefs.DaysPlayed>Days.Length-1){
            CurrentDay = Random.Range(1,Days.Length-1);
        } else {
            CurrentDay = GamePrefs.DaysPlayed;
        }
        if(CurrentDay==0){
            titleText.text ="Day Zero reward";
        } else{
            // The title uses DaysPlayed rather than CurrentDay, so past the table it still shows
            // the real day count.
            titleText.text ="Day "+ GamePrefs.DaysPlayed+ " reward";
        }


        GameObject MasterPanel = GameObject.Find("Canvas").GetComponent<levelHolder>().RewardPanel;
        Debug.Log(string.Empty);
        if (Days[CurrentDay].MoneyReward != 0)
        {
            MasterPanel.GetComponent<RewardPanel>().RewardMoney(Days[CurrentDay].MoneyReward);
        }
        Debug.Log(string.Empty);
        if (Days[CurrentDay].GoldReward != 0)
        {
            MasterPanel.GetComponent<RewardPanel>().RewardGold(Days[CurrentDay].GoldReward);
        }
        Debug.Log(string.Empty);

        if (Days[CurrentDay].InventoryReward != 0)
        {
            MasterPanel.GetComponent<RewardPanel>().RewardInventory(Days[CurrentDay].InventoryReward,Days[CurrentDay].InventoryQuant);
        }
        Debug.Log(string.Empty);
        string RewardTex = "Day "+ GamePrefs.DaysPlayed+ " reward";
        MasterPanel.GetComponent<RewardPanel>().ShowPanel(RewardTex);
        gameObject.SetActive(false);
    }
   /// <summary>
   /// Adds the chosen day's amounts to the saved totals, using InventoryReward as the index into
   /// InventoryList.
   /// </summary>
   void saveClaim()
    {
        GamePrefs.money += Days[CurrentDay].MoneyReward;
        GamePrefs.gold += Days[CurrentDay].GoldReward;
        GamePrefs.InventoryList[Days[CurrentDay].InventoryReward] = GamePrefs.InventoryList[Days[CurrentDay].InventoryReward] + Days[CurrentDay].InventoryQuant;
    }
}
