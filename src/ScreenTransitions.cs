/*
 * Tracks one open UI panel in m_Open and swaps panels through an animator bool. SetupGo picks the
 * starting panel from GamePrefs flags and opens it with OpenPanel. OpenPanel closes the previous
 * panel, sets the new one's Open bool and moves selection to its first usable Selectable.
 * CloseCurrent clears the bool, and a coroutine deactivates the panel once its animator reaches
 * the Closed state. Escape and the back buttons reuse the same pair.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// This is a simple class to manage in-game UI panels.
/// </summary>
public class ScreenTransitions : MonoBehaviour
{
    private const string k_OpenTransitionName = "Open";
    private const string k_ClosedStateName = "Closed";

    public Animator MissionFail;
    public Animator MissionScore;
    public Animator mapSelect;
    public Animator LoyaltyReward;
    public Animator mainMenu;
    public Animator initiallyOpen;
    private Animator m_Open;
    [SerializeField]
    private int m_OpenParameterId;   
    private GameObject m_PreviouslySelected;
    public Animator exitDialog;
    int menuInt;


	/// <summary>
	/// After the first start it shows MissionFail or MissionScore, chosen by lastMissionFailed. On
	/// first start it shows mapSelect unless dayHasPased is set. In that case the flag is cleared
	/// and LoyaltyReward opens, so the reward panel shows once per flag.
	/// </summary>
	public void SetupGo()
	{
		Debug.Log ("Problem");

		if (!GamePrefs.firstStart) 
		{
			if (GamePrefs.lastMissionFailed) 
			{
				initiallyOpen = MissionFail;
			} 
			else 
			{ 
				initiallyOpen = MissionScore;
			}
		} 
		else if(!GamePrefs.dayHasPased) 
		{
			initiallyOpen = mapSelect;

		}
		else 
		{
			GamePrefs.dayHasPased = false;
			initiallyOpen = LoyaltyReward;
		}

		// OpenPanel, CloseCurrent and DisablePanelDeleyed all use this hash, so SetupGo must run
		// first; until then the id holds its serialized value.
		m_OpenParameterId = Animator.StringToHash (k_OpenTransitionName);

		if (initiallyOpen == null)
			return;

		OpenPanel(initiallyOpen);
	}
    // open panels

    public void OpenPanel (Animator anim)
    {
        if (m_Open == anim)
            return;

        // Activate the new panel's root object
        anim.gameObject.SetActive(true);
        

        // Read before CloseCurrent, which restores the old panel's saved selection and so changes
        // currentSelectedGameObject.
        var newPreviouslySelected = EventSystem.current.currentSelectedGameObject;

        anim.transform.SetAsLastSibling();

        CloseCurrent();

        // Store the selected UI element
        m_PreviouslySelected = newPreviouslySelected;

        m_Open = anim;
        m_Open.SetBool(m_OpenParameterId, true);

        // Find the first available UI element on newly opened panel root GameObject and set it as 'selected'
        GameObject go = FindFirstEnabledSelectable(anim.gameObject);
        SetSelected(go);
    }

	#region HandlePanelsOpening & Closing

    private static GameObject FindFirstEnabledSelectable (GameObject gameObject)
    {
        GameObject go = null;
        var selectables = gameObject.GetComponentsInChildren<Selectable>(true);
        foreach (var selectable in selectables)
        {
            if (selectable.IsActive () && selectable.IsInteractable ())
            {
                go = selectable.gameObject;
                break;
            }
        }
        return go;
    }

    public void CloseCurrent ()
    {
        if (m_Open == null)
            return;

        m_Open.SetBool(m_OpenParameterId, false);

        // Reset the selected UI element before 'closing'
        SetSelected(m_PreviouslySelected);
        StartCoroutine(DisablePanelDeleyed (m_Open));
        m_Open = null;
    }

    IEnumerator DisablePanelDeleyed (Animator anim)
    {
        bool closedStateReached = false;
        bool wantToClose = true;
        // Polls once per frame until the animator, outside a transition, reports the Closed state.
        // If the Open bool is set again meanwhile because the panel was reopened, wantToClose
        // turns false and the panel stays active.
        while (!closedStateReached && wantToClose)
        {
            if (!anim.IsInTransition(0))
                closedStateReached = anim.GetCurrentAnimatorStateInfo(0).IsName(k_ClosedStateName);

            wantToClose = !anim.GetBool(m_OpenParameterId);

            yield return new WaitForEndOfFrame();
        }

        if (wantToClose)
            anim.gameObject.SetActive(false);
    }
	#endregion

    private void SetSelected (GameObject go)
    {
        // Select the GameObject.
        EventSystem.current.SetSelectedGameObject(go);

        // If we are using buttons right now, that's all we need to do.
        var standaloneInputModule = EventSystem.current.currentInputModule as StandaloneInputModule;
        if (standaloneInputModule != null && standaloneInputModule.inputMode == StandaloneInputModule.InputMode.Buttons)
            return;

        // Otherwise, clear the selection to cause the visual effect to go away.
        EventSystem.current.SetSelectedGameObject(null);
    }

    void Update ()
    {
		// Escape toggles the exit dialog: it closes the dialog when active, otherwise closes the
		// current panel and opens the dialog.
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			if (exitDialog.isActiveAndEnabled) 
			{
				this.CloseCurrent ();
			} 
			else 
			{
				this.CloseCurrent ();
				OpenPanel (exitDialog);
			}
		}
    }
	public void exit(){
		Application.Quit ();
	}

	public void backbutton(){
		// Later checks override earlier ones, so when several panels are active the last match
		// wins. When none is active, menuInt keeps its previous value. Case 0 has no branch, so
		// back does nothing from the exit dialog.
		if (exitDialog.isActiveAndEnabled) { menuInt = 0;}
		if (LoyaltyReward.isActiveAndEnabled) { menuInt = 1;}
		if (mapSelect.isActiveAndEnabled) { menuInt = 2;}
		if (mainMenu.isActiveAndEnabled) { menuInt = 3;}
		switch( menuInt )
		{
		case 1:
			OpenPanel (exitDialog);
			break;
		case 2:
			OpenPanel (exitDialog);
			break;
		case 3:
			OpenPanel (mapSelect);
			break;
		}
	}

	public void back(){
		backbutton ();
	}
}
