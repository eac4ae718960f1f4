/*
 * Shows a purchase confirmation dialog and carries out the purchase once it is confirmed. On
 * enable it shows displayTxt and picks an icon from curency (1 gold, 2 money), so callers must set
 * these fields before activating it. ConfirmBuy sends typeOfBuy 1, 3 or 4 to a handler, which
 * calls the confirmed method on senderObject and hides the dialog. Prefs are saved afterwards for
 * every type, even one that matches no handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyConfirmation : MonoBehaviour 
{

    public GameObject senderObject;

    public string displayTxt;
    public int typeOfBuy; // 1 = weapons, 3 = unlock slot2, 4 = unlock slot3
    public int curency;

    public Text displayTxtBox;

    public Sprite goldImage;
    public Sprite moneyImage;
    public Image imagee;

    void OnEnable()
    {
        displayTxtBox.text = displayTxt;

        // Any other curency value leaves the previous sprite in place.
        if (curency == 1)
        {
            imagee.sprite = goldImage;
        }
        else if (curency == 2)
        {
            imagee.sprite = moneyImage;
        }

    }

    public void ConfirmBuy()
    {



        if (typeOfBuy == 1)
        {
            ConfirmWeaponsBuy();
        }

        if (typeOfBuy == 3)
        {
            ConfirmUnlockSlot2Buy();
        }


        if (typeOfBuy == 4)
        {
            ConfirmUnlockSlot3Buy();
        }

        GamePrefs.savePrefs();
    }

    // Buy weapons
    public void ConfirmWeaponsBuy()
    {
        if (curency == 1)
        {
            senderObject.GetComponent<weaponSetup>()._BuyForGoldConfirmed();
        }
        else if (curency == 2)
        {
            senderObject.GetComponent<weaponSetup>()._BuyForMoneyConfirmed();

        }

        gameObject.SetActive(false);
    }

    //Buy inventory slot Unlock
    public void ConfirmUnlockSlot2Buy()
    {

        // Slot unlocks always take the gold path, whatever curency holds.
        senderObject.GetComponent<inventoryButtons>().UnlockSlot2ConfirmedGold();
        gameObject.SetActive(false);
    }

    //Buy inventory slot 3 UnlockSlot

    public void ConfirmUnlockSlot3Buy()
    {

        senderObject.GetComponent<inventoryButtons>().UnlockSlot3ConfirmedGold();
        gameObject.SetActive(false);
    }
}
