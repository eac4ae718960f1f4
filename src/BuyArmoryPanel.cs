/*
 * Runs a shop panel that buys or equips one item at a time. The setup methods fill the price and
 * quantity labels and remember the item object, and the button handlers then pass the click to
 * that object's weaponSetup or inventorySetup component. A setup call must come before its buy
 * handler, because the handlers read the stored object and are null until then. After each buy the
 * panel's Animator is turned off and Bought turns it back on two seconds later, counted in scaled
 * time by Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyArmoryPanel : MonoBehaviour 
{
    private int tempMoney;
    private int tempGold;
    private GameObject tempObject;

    public Text Money;
    public Text Gold;
    public Text QQT;

    public GameObject moneyTrans;
    public GameObject goldTrans;
    //buying stuff
 

    public void setupWeaponBuyButton(int priceMoney, int priceGold, int quantity, int flag, GameObject Realocate)
    {
        // Turning the panel off here and back on at the end of the method runs OnDisable/OnEnable
        // on it and its children again, after the new values are in place.
        gameObject.SetActive(false);
        
        tempGold = priceGold;
        tempMoney = priceMoney;
        // The "N" format adds group separators and two decimals for the current culture, so 1500
        // shows as "1,500.00" in en-US.
        Money.text = priceMoney.ToString("N");
        Gold.text = priceGold + " ";

        // A quantity of 0 or 1 shows plain "BUY", and 3 shows "BUY 3x".
        if (quantity < 2)
        {
            QQT.text = "BUY";
        }
        else
        {
            QQT.text = "BUY " + quantity + "x";
        }

        tempObject = Realocate;
        gameObject.SetActive(true);

    }

    public void BuyWeaponsMoney()
    {
        tempObject.GetComponent<weaponSetup>()._BuyForMoney();

        // The Animator stays frozen until Bought runs; pressing buy again inside the two seconds
        // queues a second Invoke.
        this.GetComponent<Animator>().enabled = false;
        Invoke("Bought", 2);
    }

    public void BuyWeaponsGold()
    {

        tempObject.GetComponent<weaponSetup>()._BuyForGold();
        this.GetComponent<Animator>().enabled = false;
        Invoke("Bought", 2);
    }

    //Equiperment
    GameObject referer;
    
    /// <summary>
    /// This only stores the object that EquipeClick will act on.
    /// </summary>
    public void equipWeaponButton(int weaponNum,GameObject reference)
    {
        referer = reference;
    }

   


    public void EquipeClick()
    {

        referer.GetComponent<weaponSetup>()._EquipWeapon();
        gameObject.SetActive(false);

    }

    /// inv

    private int tempQuant;
    private GameObject inventoryReff;


    public void setupBuyButton(int priceMoney, int priceGold,  int quantity, int flag, GameObject Realocate)
    {
        gameObject.SetActive(false);
        tempGold = priceGold;
        tempMoney = priceMoney;
        // tempQuant is read only by BuyMoney and BuyGold, so those need setupBuyButton, not
        // setupWeaponBuyButton.
        tempQuant = quantity;
        Money.text = priceMoney.ToString("N");
        Gold.text = priceGold + " ";

        if (quantity < 2)
        {
            QQT.text = "BUY";
        }
        else
        {
            QQT.text = "BUY " + quantity + "x";
        }

        if (moneyTrans)
        {
            // A price below 1 hides that currency's row, so a gold price of 0 hides goldTrans; the
            // check is skipped when the row isn't assigned.
            if (priceMoney < 1)
            {
                moneyTrans.SetActive(false);

            }
            else
            {
                moneyTrans.SetActive(true);
            }

        }

        if (goldTrans)
        {
            if (priceGold < 1)
            {
                goldTrans.SetActive(false);

            }
            else
            {
                goldTrans.SetActive(true);
            }

        }

        tempObject = Realocate;
        gameObject.SetActive(true);

    }

    /// <summary>
    /// Called by name through Invoke, so renaming it silently stops the Animator from coming back
    /// on.
    /// </summary>
    private void Bought()
    {
        this.GetComponent<Animator>().enabled = true;
    }


    public void BuyMoney()
    {
        
        tempObject.GetComponent<inventorySetup>()._BuyForMoney(tempQuant);

        this.GetComponent<Animator>().enabled = false;
        Invoke("Bought", 2);
    }

    public void BuyGold()
    {
        


        tempObject.GetComponent<inventorySetup>()._BuyForGold(tempQuant);
        this.GetComponent<Animator>().enabled = false;
        Invoke("Bought", 2);
    }

    public Text quantity;

    public void reffEquip(GameObject reff, int quant)
    {
        inventoryReff = reff;
        // Adding string.Empty turns the int into its decimal text, so 5 becomes "5".
        quantity.text = quant + string.Empty;
    }


    public void equipSend()
    {

        inventoryReff.GetComponent<inventorySetup>()._RefEquip();
    }
}
