/*
 * Unity components for enemy props, HUD markers, inventory and shop buttons, and music. Props on
 * an enemy (helmet, holdingObject) take hits first, pass a tenth of the damage to the root's
 * CharacterDamage once they break, then fall and are destroyed. Inventory state lives in static
 * GamePrefs fields: slot indices point into InventoryList (counts) and InventorySprites, and index
 * 0 is what an empty slot falls back to. Shop and inventory classes change those statics and write
 * them to PlayerPrefs. musicManager picks clips by a type number and the current GamePrefs game
 * state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.Audio;

/// <summary>
/// Sits under an enemy's hierarchy and reaches the enemy through transform.root, so the root must
/// carry CharacterDamage and AI.
/// </summary>
public class helmet : MonoBehaviour{
/// <summary>
/// Set once the helmet breaks off. Later hits still play the sound and lower damageCount, but skip
/// everything else.
/// </summary>
private bool detach;
public int damageCount = 1;
private AudioSource imapct;

 void Start (){
  // Kinematic while attached, so the helmet follows its parent bone instead of falling under
  // physics.
  GetComponent<Rigidbody> ().isKinematic=true;
  imapct = GetComponent<AudioSource> ();
  }
  
  public void ApplyDamage (float damage){
  
  // Pitch is picked between 1.0 and 1.11 on every hit, and the sound starts 0.25 s late.
  imapct.pitch=Random.Range(1f,1.11f);
  imapct.PlayDelayed(0.25f);
  // With the default of 1, the first hit leaves 0 and the second leaves -1, which breaks the
  // helmet. While GamePrefs.backupWeapon is set, the first hit breaks it.
  damageCount--;
    if (!detach) {
     // Above 1 hit point the collider stays on and the AI plays its hit reaction. At 1 or less the
     // collider is turned off and there is no reaction.
     if (transform.root.GetComponent<CharacterDamage> ().hitPoints > 1) {
          GetComponent<SphereCollider> ().enabled=true;   
          transform.root.GetComponent<AI> ().getHit ();
          } else {
          GetComponent<SphereCollider> ().enabled=false;
          }
 
     if (damageCount<0 || GamePrefs.backupWeapon){ 
     // Only a tenth reaches the body, e.g. 50 becomes 5. The helmet position is passed as both
     // points and the main camera as the source.
     transform.root.GetComponent<CharacterDamage> ().ApplyDamage (damage / 10f, transform.position, transform.position, Camera.main.transform);
     
	 GetComponent<Rigidbody> ().isKinematic = false;
     GetComponent<Rigidbody> ().useGravity = true;
     // Unparenting lets the now non-kinematic Rigidbody fall on its own instead of moving with the
     // body.
     transform.parent = null;
     detach = true;
     GetComponent<AudioSource> ().Play ();
     // The fallen helmet stays in the scene 4 s before LateDestroy removes it.
     Invoke ("LateDestroy", 4.0f);
   }}
  }
 
   void LateDestroy(){
				Destroy (this.gameObject);
       // Destroy takes effect at the end of the frame, so this quest step still runs. It adds 1
       // for each helmet removed.
       GPGinit.incrementQuest ("QUEST_ID_PLACEHOLDER", 1);
	}
}
/// <summary>
/// A prop held in an enemy's hands through IK. Hits make the AI flinch and can knock it loose, and
/// thorwIt launches it toward the player camera.
/// </summary>
public class holdingObject : MonoBehaviour{
/// <summary>
/// IK goal for the right hand, handed to the root's IKcontrol in Awake.
/// </summary>
public Transform rightObj;
public Transform leftObj;
private bool detach;
public int damageCount = 1;
private Vector3 throwvector;
private Transform player;
private float throwforce = 1.0f;

 void Awake (){
  // The root must have AI and IKcontrol; if either is missing, GetComponent returns null and these
  // lines throw.
  transform.root.GetComponent<AI>().holdSomething=this.gameObject;
  transform.root.GetComponent<IKcontrol>().leftHandObj=leftObj;
  transform.root.GetComponent<IKcontrol>().rightHandObj=rightObj;
  transform.root.GetComponent<IKcontrol>().ikActive=true;
  GetComponent<Rigidbody> ().isKinematic=true;
  }
  
  /// <summary>
  /// Unlike helmet, every hit before detaching triggers getHit, whatever the owner's hit points.
  /// The damageCount rule is the same: with the default of 1, the second hit breaks it.
  /// </summary>
  public void ApplyDamage (float damage){
  damageCount--;
    if (!detach) {
          transform.root.GetComponent<AI> ().getHit ();
     if (damageCount<0 || GamePrefs.backupWeapon){
      transform.root.GetComponent<CharacterDamage> ().ApplyDamage (damage / 10f, transform.position, transform.position, Camera.main.transform);
      // The IK targets are cleared and the component is disabled, so the hands stop reaching for a
      // prop that is no longer there.
      if(transform.root.GetComponent<IKcontrol> ()){
         transform.root.GetComponent<IKcontrol> ().leftHandObj=null;
         transform.root.GetComponent<IKcontrol> ().rightHandObj=null;
         transform.root.GetComponent<IKcontrol> ().enabled=false;
         }
         
     GetComponent<Rigidbody> ().isKinematic = false;
     GetComponent<Rigidbody> ().useGravity = true;
     transform.parent = null;
     detach = true;
     Invoke ("LateDestroy", 4.0f);
   }}
  }
 
   void LateDestroy(){
				Destroy (this.gameObject);
	}
	
	/// <summary>
	/// Shares detach with ApplyDamage, so a prop that was already knocked loose is not thrown
	/// again.
	/// </summary>
	public void thorwIt(){
	if (!detach) {
     detach = true;
     transform.root.GetComponent<IKcontrol> ().ikActive=false;
	 GetComponent<Rigidbody> ().isKinematic = false;
     GetComponent<Rigidbody> ().useGravity = true;
     transform.parent = null;
     // The camera is looked up by name on each throw; if no object has that name, Find returns
     // null and this line throws.
     player = (GameObject.Find ("FPS Camera")).GetComponent<Transform> ();
     // The force points from the prop to the camera and grows with the distance.
     throwvector = (player.position - transform.position) * throwforce;
     // Uses the default ForceMode.Force for one call, e.g. a camera 10 units away gives a force of
     // 10 with throwforce at 1.
     GetComponent<Rigidbody> ().AddForce (throwvector);
     if(transform.root.GetComponent<IKcontrol> ()){
   }}
     // This sits outside the detach check, so every call schedules a LateDestroy 2 s later.
     Invoke ("LateDestroy", 2.0f);
	}
}
/// <summary>
/// Moves a UI marker to the screen position of a target found by name. The marker is shown only
/// while the target's skinned mesh is not rendered.
/// </summary>
public class hudpanel : MonoBehaviour {
 RectTransform myRectTransform;
 Camera mainCamera;
 public Transform currentTarget;
 /// <summary>
 /// Pixel margin kept from each screen edge when clampToScreen is on.
 /// </summary>
 [SerializeField] private Vector2 clampBorderSize;
 
 public Vector3 offset;
 public bool clampToScreen=true;
 
  void OnEnable(){
  StartCoroutine ("CheckForTarget");
  }
  
 IEnumerator CheckForTarget() {
 
         // RectTransform and camera are cached only after this 1 s wait.
         yield return new WaitForSeconds(1);
        
           
  myRectTransform = this.GetComponent<RectTransform>();
 mainCamera = Camera.main;
 currentTarget =GameObject.Find("mec_Mortimer(Clone)")?.GetComponent<Transform>();
  // Searches again every 3 s, so a newly spawned target is picked up and a destroyed one turns
  // false and stops the LateUpdate work.
  while(true){
  
  currentTarget =GameObject.Find("mec_Mortimer(Clone)")?.GetComponent<Transform>();
  Debug.Log("------------");
   yield return new WaitForSeconds(3);
 }}

 void LateUpdate () {
  if (currentTarget) { 
  
  // isVisible means some camera renders the mesh, so the marker is shown only while the target is
  // culled or off screen.
  if(!currentTarget.GetComponentInChildren<SkinnedMeshRenderer>().isVisible){
  this.GetComponent<Image>().enabled=true;
  // Result is in pixels; z is the depth along the camera view.
  Vector3 screenPoint = mainCamera.WorldToScreenPoint(currentTarget.position+ offset);
  // Example: width 1920 and border x 50 clamp an x of 2500 to 1870 and an x of -30 to 50.
  Vector3 clampedScreenPoint = new Vector3(
    Mathf.Clamp(screenPoint.x, 0.0f + clampBorderSize.x, Screen.width - clampBorderSize.x),
    Mathf.Clamp(screenPoint.y, 0.0f + clampBorderSize.y, Screen.height - clampBorderSize.y),
    screenPoint.z);
 
  myRectTransform.position = clampToScreen ? clampedScreenPoint : screenPoint;}
  else{
  this.GetComponent<Image>().enabled=false;
  }}
 }
}
/// <summary>
/// Loads "_MasterLevel" 10 s after Start unless _cancelIntro runs first; that stops every coroutine
/// on this component.
/// </summary>
public class introControl : MonoBehaviour{
void Start(){
StartCoroutine("Intro");
}
IEnumerator Intro(){
 yield return new WaitForSeconds(10);
SceneManager.LoadScene("_MasterLevel");
}
public void _cancelIntro(){
StopAllCoroutines();
}
}  
/// <summary>
/// Three equip slots. Slot 1 is always open; slots 2 and 3 are bought with gold through the
/// confirmation dialog.
/// </summary>
public class inventoryButtons : MonoBehaviour{
public GameObject slot2locked;
public GameObject slot3locked;
public Toggle slot2;
public Toggle slot3;
public Image Slot1Sprite;
public Image Slot2Sprite;
public Image Slot3Sprite;
public Text NameSlot1;
public Text NameSlot2;
public Text NameSlot3;
public Text quantitySlot1;
public Text quantitySlot2;
public Text quantitySlot3;
public GameObject MoreGold;
private GameSettings gamesettingscomponent;
/// <summary>
/// Gold prices shown in the dialog text and checked again when the purchase is confirmed.
/// </summary>
private int slot2GoldPrice = 100;
private int slot3GoldPrice = 200;
public GameObject confirmPurchase;
void Awake(){
gamesettingscomponent=GameObject.Find("_GamePrefs").GetComponent<GameSettings>();
 }
void OnEnable(){
 
 // The lock overlays follow the PlayerPrefs keys, while the slot contents below follow
 // GameSettings.slot2Unlock and slot3Unlock. The confirm methods set both together.
 if(PlayerPrefs.GetInt("Slot2")>0){
 slot2locked.SetActive(false);
 slot2.interactable=true;
 }
 if(PlayerPrefs.GetInt("Slot3")>0){
 slot3locked.SetActive(false);
 slot3.interactable=true;
 }
 
         if(GamePrefs.InventoryList[GamePrefs.inventorySlot1]>0){
           Slot1Sprite.sprite=gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot1];
           NameSlot1.text=gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot1].name;
           quantitySlot1.text=""+GamePrefs.InventoryList[GamePrefs.inventorySlot1];
           }else{
           // An equipped item whose count has dropped to 0 is unequipped by resetting the slot to
           // index 0.
           GamePrefs.inventorySlot1=0;
           Slot1Sprite.sprite=gamesettingscomponent.InventorySprites[0];
           NameSlot1.text=gamesettingscomponent.InventorySprites[0].name;
           quantitySlot1.text=" Empty ";
           }
           
           
           if(GameSettings.slot2Unlock){
           if(GamePrefs.InventoryList[GamePrefs.inventorySlot2]>0){
           Slot2Sprite.sprite=gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot2];
           NameSlot2.text=""+gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot2].name;
           quantitySlot2.text=(""+GamePrefs.InventoryList[GamePrefs.inventorySlot2]);
           }else{
           GamePrefs.inventorySlot2=0;
           Slot2Sprite.sprite=gamesettingscomponent.InventorySprites[0];
           NameSlot2.text=""+gamesettingscomponent.InventorySprites[0].name;
           quantitySlot2.text=" Empty ";
           }
           }else{
           // A locked slot is forced to index 0.
           GamePrefs.inventorySlot2=0;
           }
           
          
           if(GameSettings.slot3Unlock){
           if(GamePrefs.InventoryList[GamePrefs.inventorySlot3]>0){
           Slot3Sprite.sprite=gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot3];
           NameSlot3.text=""+gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot3].name;
           quantitySlot3.text=(""+GamePrefs.InventoryList[GamePrefs.inventorySlot3]);
           }else{
           GamePrefs.inventorySlot3=0;
           Slot3Sprite.sprite=gamesettingscomponent.InventorySprites[0];
           NameSlot3.text=""+gamesettingscomponent.InventorySprites[0].name;
           quantitySlot3.text=" Empty ";
           }
           }else{
           GamePrefs.inventorySlot3=0;
           }
           
 }
   /// <summary>
   /// Rewrites all three slots every frame from the static indices, without the count check. A slot
   /// at index 0 then shows InventoryList[0] as its quantity.
   /// </summary>
   void LateUpdate(){
   Slot1Sprite.sprite=gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot1];
   NameSlot1.text=gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot1].name;
   quantitySlot1.text=""+GamePrefs.InventoryList[GamePrefs.inventorySlot1];
   
   Slot2Sprite.sprite=gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot2];
   Slot3Sprite.sprite=gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot3];
   NameSlot2.text=gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot2].name;
   NameSlot3.text=gamesettingscomponent.InventorySprites[GamePrefs.inventorySlot3].name;
   quantitySlot2.text=""+GamePrefs.InventoryList[GamePrefs.inventorySlot2];
   quantitySlot3.text=""+GamePrefs.InventoryList[GamePrefs.inventorySlot3];
   }
   
   public void UnlockSlot2(){
   // Only opens the dialog. typeOfBuy, curency and senderObject are read by BuyConfirmation, and
   // the gold is taken in UnlockSlot2ConfirmedGold.
   confirmPurchase.GetComponent<BuyConfirmation>().typeOfBuy=3;
   confirmPurchase.GetComponent<BuyConfirmation>().curency=1;
   confirmPurchase.GetComponent<BuyConfirmation>().displayTxt="Unlock slot 2 for "+slot2GoldPrice+" ";
   confirmPurchase.GetComponent<BuyConfirmation>().senderObject=this.gameObject;
   confirmPurchase.SetActive(true);
    }
   public void UnlockSlot2ConfirmedGold(){
    // Example: with 150 gold, unlocking leaves 50. With 80 gold nothing changes and the MoreGold
    // panel opens.
    if(GamePrefs.gold>=slot2GoldPrice){
    GamePrefs.gold-=slot2GoldPrice;
    GameSettings.slot2Unlock=true;
    // SetInt without Save; Unity writes PlayerPrefs to disk on Save or on a normal quit.
    PlayerPrefs.SetInt("Slot2",1);
    slot2locked.SetActive(false);
    slot2.interactable=true;
   }else{
   MoreGold.SetActive(true);
   }
   }
   public void UnlockSlot3(){
   confirmPurchase.GetComponent<BuyConfirmation>().typeOfBuy=4;
   confirmPurchase.GetComponent<BuyConfirmation>().curency=1;
   confirmPurchase.GetComponent<BuyConfirmation>().displayTxt="Unlock slot 3 for "+slot3GoldPrice+" ";
   confirmPurchase.GetComponent<BuyConfirmation>().senderObject=this.gameObject;
   confirmPurchase.SetActive(true);
   }
      public void UnlockSlot3ConfirmedGold(){
   
   if(GamePrefs.gold>=slot3GoldPrice){
    GamePrefs.gold-=slot3GoldPrice;
    GameSettings.slot3Unlock=true;
    PlayerPrefs.SetInt("Slot3",1);
    slot3locked.SetActive(false);
    slot3.interactable=true;
	 }else{
   MoreGold.SetActive(true);
   }
   }
}
/// <summary>
/// One shop item. Buying adds to InventoryList at ThisInventory, saves the list, and may equip the
/// item into a slot. Closing the item view triggers a save 2 s later.
/// </summary>
public class inventorySetup : MonoBehaviour{
public GameObject slotPanel;
public GameObject GoldPanel;
public int _Gold;
public int _Money;
public int _Quantity;
public GameObject Equip;
public Text itemNumber;
public int ThisInventory;
public GameObject buyGold;
public GameObject buyMoney;
/// <summary>
/// Static, so it is shared by every item. _slotToUse sets it, and SlotEquip places the item in this
/// slot rather than in its snum argument.
/// </summary>
public static int _slotNumber=1;
public bool notequipable;
private int quantity;
public GameObject LightEff;
public Text HowMuch;

void OnEnable(){
 // Passes money price, gold price, quantity, the constant 1 and this object to the gold panel.
 GoldPanel.GetComponent<BuyArmoryPanel>().setupBuyButton(_Money,_Gold,_Quantity,1,this.gameObject);
 setupButtons();
 }
 
 void setupButtons(){
 // Equip is hidden when the item is already in a slot or none is owned. notequipable hides it in
 // every case and shows the owned count instead.
 if(GamePrefs.inventorySlot1==ThisInventory || GamePrefs.inventorySlot2==ThisInventory || GamePrefs.inventorySlot3==ThisInventory){
 Equip.SetActive(false);
 }else if(GamePrefs.InventoryList[ThisInventory]!=0){
 Equip.SetActive(true);
 }else{
 Equip.SetActive(false);
 }
  if(notequipable){
  Equip.SetActive(false);
  if(HowMuch){
  HowMuch.text="In inventory: " + GamePrefs.InventoryList[ThisInventory] + " ";
  }
 }
 // The Equip object must carry BuyArmoryPanel.
 Equip.GetComponent<BuyArmoryPanel>().reffEquip(this.gameObject,GamePrefs.InventoryList[ThisInventory]);
 }
 
public void _BuyForGold(int quant){
 // The price check uses _Gold, but the amount added is the caller's quant. Example: _Gold 30, gold
 // 100 and quant 5 give 70 gold and 5 more items.
 if(GamePrefs.gold>=_Gold){
 GamePrefs.InventoryList[ThisInventory]+=quant;
 PlayerPrefsX.SetIntArray("InventoryList", GamePrefs.InventoryList);
 GamePrefs.gold-=_Gold;
  // Each empty slot triggers SlotEquip, which clears the item from every slot and then places it
  // in _slotNumber. With slots 0,0,0 and _slotNumber 1, the item ends in slot 1 only. With slot 1
  // holding item 4 and slot 2 empty, item 4 is replaced.
  if(!notequipable && (GamePrefs.inventorySlot1!=ThisInventory && GamePrefs.inventorySlot2!=ThisInventory && GamePrefs.inventorySlot3!=ThisInventory)){
	 if(GamePrefs.inventorySlot1==0){
	 SlotEquip(1);
	  }
	 if(GamePrefs.inventorySlot2==0){
	 SlotEquip(2);
	  }
	 if(GamePrefs.inventorySlot3==0){
	 SlotEquip(3);
	 }
	 }
 }else{
 this.buyGold.SetActive(true);
 }
 setupButtons();
 }
 
public void _BuyForMoney(int quant){
// Same flow as _BuyForGold, priced in money; a shortfall opens buyMoney instead.
if(GamePrefs.money>=_Money){
 GamePrefs.InventoryList[ThisInventory]+=quant;
 PlayerPrefsX.SetIntArray("InventoryList", GamePrefs.InventoryList);
 Debug.Log(PlayerPrefsX.GetIntArray("InventoryList"));
 Debug.Log(GamePrefs.InventoryList[ThisInventory]+"+++++++++++");
 GamePrefs.money-=_Money;
 if(!notequipable && (GamePrefs.inventorySlot1!=ThisInventory && GamePrefs.inventorySlot2!=ThisInventory && GamePrefs.inventorySlot3!=ThisInventory)){
	 if(GamePrefs.inventorySlot1==0){
	 SlotEquip(1);
	  }
	 if(GamePrefs.inventorySlot2==0){
	 SlotEquip(2);
	  }
	 if(GamePrefs.inventorySlot3==0){
	 SlotEquip(3);
	 }
	 }
 }else{
 buyMoney.SetActive(true);
  }
  setupButtons();
}
      
 public void _Equip(int slotNumber){
 slotPanel.GetComponent<slotpanel>().slotEquipF(slotNumber,this.gameObject);
 slotPanel.SetActive(true);
 }
 
  /// <summary>
  /// Always opens the slot panel for slot 1.
  /// </summary>
  public void _RefEquip(){
 slotPanel.GetComponent<slotpanel>().slotEquipF(1,this.gameObject);
 slotPanel.SetActive(true);
 setupButtons();
 }
 
 public void _slotToUse(int choseSlotNumber){
 _slotNumber=choseSlotNumber;
 }
 
 /// <summary>
 /// The clearing comes first, so the item is never left in two slots.
 /// </summary>
 public void SlotEquip( int snum){
  if(GamePrefs.inventorySlot1==ThisInventory){
    GamePrefs.inventorySlot1=0;
    PlayerPrefs.SetInt("inventorySlot1", 0);
    }
  if(GamePrefs.inventorySlot2==ThisInventory){
    GamePrefs.inventorySlot2=0;
    PlayerPrefs.SetInt("inventorySlot2", 0);
    }
  if(GamePrefs.inventorySlot3==ThisInventory){
    GamePrefs.inventorySlot3=0;
    PlayerPrefs.SetInt("inventorySlot3", 0);
    }
    
  if(_slotNumber==1){
    GamePrefs.inventorySlot1=ThisInventory;
    PlayerPrefs.SetInt("inventorySlot1", ThisInventory);
    }
  if(_slotNumber==2){
    GamePrefs.inventorySlot2=ThisInventory;
    PlayerPrefs.SetInt("inventorySlot2", ThisInventory);
    }
  if(_slotNumber==3){
   GamePrefs.inventorySlot3=ThisInventory;
    PlayerPrefs.SetInt("inventorySlot3", ThisInventory);
    }
    // Flushes the three slot keys to disk at once.
    PlayerPrefs.Save();
 }
 /// <summary>
 /// Achievements are checked against the counts at indices 5, 1 and 7, and then the whole list is
 /// saved with the balances paid.
 /// </summary>
 void SaveIt(){
 Debug.Log("SAVE");
 buyGold.SetActive(false);
 if(GamePrefs.InventoryList[5]>50){
 GPGinit.ReportAchivement(100f, "ACHIEVEMENT_ID_PLACEHOLDER_1");
 }
 if(GamePrefs.InventoryList[1]>50){
 GPGinit.ReportAchivement(100f, "ACHIEVEMENT_ID_PLACEHOLDER_2");
 }
 if(GamePrefs.InventoryList[7]>10000){
 GPGinit.ReportAchivement(100f, "ACHIEVEMENT_ID_PLACEHOLDER_3");
 }
 if(GamePrefs.InventoryList[5]>100 && GamePrefs.InventoryList[1]>100 && GamePrefs.InventoryList[7]>100 && GamePrefs.InventoryList[5]>100){
 GPGinit.ReportAchivement(100f, "ACHIEVEMENT_ID_PLACEHOLDER_4");
 } 
 
    PlayerPrefsX.SetIntArray("InventoryList", GamePrefs.InventoryList);
    // Only slot 1 is written here; slots 2 and 3 are persisted when SlotEquip runs.
    PlayerPrefs.SetInt("inventorySlot1", GamePrefs.inventorySlot1);
    GamePrefs.savePrefs();
 }
 
  void OnDisable(){
 // The save runs 2 s after the item view is disabled.
 Invoke("SaveIt",2f);
 }
 
 
	}
/// <summary>
/// Each popup adds 1 to the static HUDControl.multiKill and flags the HUD to refresh. disablePref
/// takes it back off, never below 0, and removes the popup.
/// </summary>
public class killPref : MonoBehaviour {
public Text textk;

	void Start(){
  HUDControl.multiKill++;
  HUDControl.UPDT=true;
  textk.text="Total zombies killed: "+GamePrefs.EnemiesKilledLastMission;
  }
  private void disablePref(){
  if(HUDControl.multiKill>0){
  HUDControl.multiKill--;
  }
  Destroy(this.gameObject);
  }

}
public class leveli : MonoBehaviour {


	/// <summary>
	/// Removes its GameObject as soon as it loads.
	/// </summary>
	void Awake () {
	Destroy(this.gameObject);
	}
	
}
/// <summary>
/// ExecuteInEditMode makes OnEnable and LateUpdate run in the editor too, so the object turns
/// toward its target while editing.
/// </summary>
[ExecuteInEditMode]
public class lookAtObject : MonoBehaviour {
	public bool inverted = false;
	public Transform target;
	private GameObject[] arayObj;
	void OnEnable() {
	// A target set in the inspector is kept; only a missing one starts the random search.
	if(!target){
	StartCoroutine("targetselect");
  }}
  /// <summary>
  /// Waits 0.25 s, then picks a random "Flesh" object, if there is one. If this object has a
  /// skinned mesh, it retries once per frame until the pick is visible.
  /// </summary>
  IEnumerator targetselect() {
        yield return new WaitForSeconds(0.25f);
  
  arayObj = GameObject.FindGameObjectsWithTag("Flesh");
  if(arayObj.Length == 0) yield break;
   int index = Random.Range(0, arayObj.Length);
  if(GetComponentInChildren<SkinnedMeshRenderer>()){
  while(!arayObj[index].GetComponentInChildren<SkinnedMeshRenderer>().isVisible){
   yield return new WaitForEndOfFrame();
   index = Random.Range(0, arayObj.Length);

  }}
  target =arayObj[index].transform;
}
	void LateUpdate ()
	{
		if(target){
		if (!inverted) {
			transform.LookAt (target);
		} else {
			transform.LookAt (target.transform, Vector3.up);
			// Aims at the point mirrored through this object's position, so the forward axis faces
			// away. Example: self at (0,0,0) and target at (1,0,0) give a look point of (-1,0,0).
			transform.LookAt (2.0f * transform.position - target.position);
		}}
	}
}
/// <summary>
/// Copies gold, money, experience and energy into PlayerPrefs when disabled.
/// </summary>
public class missionFailed:MonoBehaviour
{
public Button buton_;
void OnDisable(){
 Debug.LogError("BRISI OVO");
        Debug.Break();
	PlayerPrefs.SetInt ("gold", GamePrefs.gold);
	PlayerPrefs.SetInt ("money", GamePrefs.money);
	PlayerPrefs.SetInt ("experience", GamePrefs.experience);
	PlayerPrefs.SetFloat ("EnergyCount", GamePrefs.EnergyCount);
	}
void OnEnable(){
}
  
  /// <summary>
  /// After 20 s, fires every onClick listener of buton_ as if it were clicked.
  /// </summary>
  IEnumerator buttstart() {
        yield return new WaitForSeconds(20f);
     buton_.onClick.Invoke();
       
    }
}
public class missionScore:MonoBehaviour
{
public Button buton_;

void OnEnable(){
}
  
  /// <summary>
  /// After 20 s, fires every onClick listener of buton_ as if it were clicked.
  /// </summary>
  IEnumerator buttstart() {
        yield return new WaitForSeconds(20f);
     buton_.onClick.Invoke();
       
    }
}
/// <summary>
/// Reads music, sound and voice-over settings on enable and mutes through mixer snapshots. It then
/// switches clips by a type number through musicFade.
/// </summary>
public class musicManager : MonoBehaviour {
public bool fader=false;
public bool beatPlay=false;
public AudioClip menuMusic;
public AudioClip RewardMusic;
public AudioClip FightMusic;
public AudioClip FightMusicDrone;
public AudioClip FightMusicSniper;
public AudioClip CompleteMusic;
public AudioClip FailedMusic;

public int musicType=1;
private float initialvolume;
public AudioSource audioS;
public AudioMixer defaultSound;
public AudioMixer OtherSound;
public AudioMixer VoiceOver;

	void OnEnable () {
   // A missing key counts as on.
   if (PlayerPrefsX.GetBool("s_musicIsOn",true)) {
   GameSettings.inGameMusic= true;
       } else {
       GameSettings.inGameMusic= false;
       // Looks up the manager by object name, so an object named musicManager must be in the
       // scene.
       GameObject.Find("musicManager").GetComponent<musicManager>().StopMusic();
       }
       if(PlayerPrefsX.GetBool("inGameSound",true)){
         // Each mixer must have snapshots named "On" and "Mute"; FindSnapshot returns null for a
         // missing name and this line throws.
         defaultSound.FindSnapshot ("On").TransitionTo (.5f);
       }else{
        defaultSound.FindSnapshot ("Mute").TransitionTo (.5f);
          }
          
          
          if (PlayerPrefsX.GetBool("VoiceOver",true)) {
         VoiceOver.FindSnapshot ("On").TransitionTo (.5f);
       }else{
        VoiceOver.FindSnapshot ("Mute").TransitionTo (.5f);
          }
 // Fades restore this volume, captured on each enable.
 initialvolume=audioS.volume;
 audioS.clip=menuMusic;
 audioS.Stop();
	}

public void UnMuteSound(bool yes){
 if(yes){
 defaultSound.FindSnapshot ("On").TransitionTo(0.5f);
 }else{
   defaultSound.FindSnapshot ("Mute").TransitionTo(0.5f);
 }
}
public void StopMusic(){
audioS.Stop();
}
public void StartMusic(){
audioS.Play();
}
/// <summary>
/// Types: 0 stops, 1 menu, 2 reward, 3 fight by game state, 4 complete, 5 failed. With music off,
/// every type stops playback.
/// </summary>
public void ChangeMusic(int type){
 if(!GameSettings.inGameMusic){
 audioS.Stop();
 return;
 }
 musicType=type;
  if(musicType==0){
  audioS.Stop();
  return;
  }
  // Started by name, so a second call before a fade ends runs another musicFade alongside it.
  StartCoroutine("musicFade");
  }
  
IEnumerator musicFade() {
// With beatPlay, looping is turned off so the current clip can finish before switching, then back on.
if(beatPlay){
audioS.loop=false;
while(audioS.isPlaying){
 yield return new WaitForEndOfFrame();
 }
audioS.loop=true;
}
if(fader){
audioS.loop=true;
// Drops 0.05 per frame, so a volume of 1 reaches silence in 20 frames.
while(audioS.volume>0){
 audioS.volume-=0.05f;
 yield return new WaitForEndOfFrame();
}
      audioS.Stop();
      if(musicType==0){yield break;}
}

    if(musicType==1){audioS.clip=menuMusic;
     }
     if(musicType==2){audioS.clip=RewardMusic;
     }
    if(musicType==3){
	// World 4 picks by mission: below 3 drone, 3 to 5 sniper, otherwise the main fight clip.
	// Example: mission 4 gives the sniper clip.
	if(GamePrefs._gameState==GamePrefs.GameState.world4){
	 if(GamePrefs.currentMission<3){
	 audioS.clip=FightMusicDrone;
	 }else if(GamePrefs.currentMission<6){
	 audioS.clip=FightMusicSniper;
	 }else{
      audioS.clip=FightMusic;
	 }
	 }
	 if(GamePrefs._gameState==GamePrefs.GameState.SniperMission){
	 audioS.clip=FightMusicSniper;
	 }
	 if(GamePrefs._gameState==GamePrefs.GameState.LockerMission){
	 // Random.value above 0.7 gives the fight clip about 30% of the time, otherwise the drone
	 // clip.
	 if(Random.value>0.7f){
	 audioS.clip=FightMusic;
	 }else{
	 audioS.clip=FightMusicDrone;
	 }}
    if(GamePrefs._gameState==GamePrefs.GameState.TestWeapon){
	 audioS.clip=FightMusic;
	 }
	}
    if(musicType==4){audioS.clip=CompleteMusic;
     }
    if(musicType==5){audioS.clip=FailedMusic;
     }
     // Volume returns to its value from OnEnable whether or not the fade ran.
     audioS.volume=initialvolume;
     audioS.Play();
     }
}
