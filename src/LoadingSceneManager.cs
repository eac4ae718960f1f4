/*
 * Sets up the loading screen at start: applies the saved quality level, picks a background by game
 * state and shows a random tip. It then sends one event string through androidCall.flurryMap. When
 * currentMissionValues.missionstarted is 1, it resets that flag and sends a level-start report;
 * otherwise it sends a snapshot of the player's totals.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingSceneManager : MonoBehaviour
{
    public string[] toolTips;
    public Text tootlTip;
    public Sprite[] images;
    public Image Background;
    void Start()
    {

        UnityEngine.QualitySettings.SetQualityLevel(GameSettings.graphicsQ, true);
        switch (GamePrefs._gameState)
        {

            case GamePrefs.GameState.StandardMission:
                Background.sprite = images[0];
                break;
            case GamePrefs.GameState.SniperMission:
                Background.sprite = images[1];
                break;
            // States other than the two missions reuse the sniper background.
            default:
                Background.sprite = images[1];
                break;


        }
        // Range with int bounds excludes the maximum, so the index runs from 0 to Length - 1.
        tootlTip.text = toolTips[UnityEngine.Random.Range(0, toolTips.Length)];

        tootlTip.enabled = true;
        Background.enabled = true;
        if (currentMissionValues.missionstarted != 1)
        {
            flurp();
        }
        else
        {
            // Cleared before sending, so a later load sends the player snapshot unless the flag is
            // set again.
            currentMissionValues.missionstarted = 0;
            callflury();
        }

    }

    void flurp()
    {
        // Integer division rounds money down to whole thousands: 23456 becomes 23000.
        int newMoney = GamePrefs.money / 1000;
        newMoney *= 1000;
        string flurpy = "PlyStat";
        // Fields are joined as !!key***_value; ToString("000") pads to three digits, so 7 gold
        // becomes 007.
        flurpy = flurpy + "!!total_gold***_" + GamePrefs.gold.ToString("000");
        flurpy = flurpy + "!!total_money1000***_" + newMoney.ToString();
        flurpy = flurpy + "!!total_stars***_" + GamePrefs.getStarsCount().ToString("000");
        flurpy = flurpy + "!!ply_level***_" + GamePrefs.PlayerLevel.ToString("000");
        flurpy = flurpy + "!!GameServiceLogin***_" + Social.localUser.authenticated;
        flurpy = flurpy + "!!VerzijaBazeNivoa***_" + PlayerPrefs.GetString("version");
        androidCall.flurryMap(flurpy);




    }
    void callflury()
    {
        string tabela = "A_";
        // States not listed keep the A_ prefix.
        switch ((GamePrefs.GameState)GamePrefs._gameState)
        {
            case GamePrefs.GameState.StandardMission:
                tabela = "A_";
                break;
            case GamePrefs.GameState.SniperMission:
                tabela = "B_";
                break;
            case GamePrefs.GameState.CarMission:
                tabela = "C_";
                break;
            case GamePrefs.GameState.HeliMission:
                tabela = "D_";
                break;
            case GamePrefs.GameState.TutorialMission:
                tabela = "T_";
                break;
        }
        GameSettings system = GameObject.Find("_GamePrefs").GetComponent<GameSettings>();
        // The mission number is padded to three digits: mission 12 in SniperMission gives B_012,
        // which then prefixes each slot value.
        string ValueToSend = tabela + GamePrefs.currentMission.ToString("000");
        string flurpy = "LevelStart!!level***" + ValueToSend;
        flurpy = flurpy + "!!gunSlot1***_" + ValueToSend + "_" + system.getWname(GamePrefs.currentWeapon1);
        flurpy = flurpy + "!!gunSlot2***_" + ValueToSend + "_" + system.getWname(GamePrefs.currentWeapon2);
        flurpy = flurpy + "!!eqSlot1***_" + ValueToSend + "_" + system.InventorySprites[GamePrefs.inventorySlot1].name;
        flurpy = flurpy + "!!eqSlot2***_" + ValueToSend + "_" + system.InventorySprites[GamePrefs.inventorySlot2].name;
        flurpy = flurpy + "!!eqSlot3***_" + ValueToSend + "_" + system.InventorySprites[GamePrefs.inventorySlot3].name;
        // Reads playagain with a default of 0 when it was never saved.
        flurpy = flurpy + "!!IzgubioIgraIsti***_" + ValueToSend + "_" + PlayerPrefs.GetInt("playagain", 0);
        androidCall.flurryMap(flurpy);
    }

    public static void UnloadLoadingScene()
    {

    }
}
