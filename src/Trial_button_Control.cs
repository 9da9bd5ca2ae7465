/*
 * Drives a level-select screen built from several scroll lists, with left and right arrow buttons
 * and a shared row of dot markers that follow the active list's current item. When the component
 * is enabled it reads the saved level status array from PlayerPrefs for the current difficulty,
 * plus three star counts on the third difficulty. It then scrolls the active list to an item
 * derived from the handler's sceneID and refreshes the arrows and dots. Arrow presses block input
 * through controlsManager for 0.9 seconds, ask the list to move one item and re-sync arrows and
 * dots. Most numbered handlers start one level load through levelSelect, and loadingBusy lets only
 * the first of them run until the component is enabled again.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Trial_button_Control : MonoBehaviour
{
	/// <summary>
	/// Used only by _55, which disables its buttons before loading starts.
	/// </summary>
	public SetBambooX bambooX;
	public UIScrollList[] scrollList;		// references to all the scroll lists (more levels, more lists, each scroll list only has 18 per list )
	public UISelectSplit uiSplit;
	
	public int activeScrollList = 0;			// current active scroll list
	public int scrollItemCount = 0;				// current index in active scroll list
	
	public GameObject rightButton;				// right arrow button
	public GameObject leftButton;				// left arrow button
	
	public int countLastLevelActive = 0;		// level that has been unlocked
	
	/// <summary>
	/// Per scroll list, the item ScrollListAutoFocus scrolled to; UIPreLoadConfiguration sets the
	/// active list's entry back to 0.
	/// </summary>
	public int[] trialSceneID;					// level that has been beaten or not
	
	public GameObject[] dotsUI;					// complete 3d dots UI
	/// <summary>
	/// Index 0 is the material for an unselected dot and index 1 for the selected one, as
	/// UpdateDotsUI, resetDots and OnDisable apply them.
	/// </summary>
	public Material[] dotsUIMaterials;
	
	public int[] nextDotToDisable;				// array of size of the amount of lists ( currently 3)
	
	/// <summary>
	/// Compared against levelStatusLocked, levelStatusUnlocked and levelStatusComplete; OnEnable
	/// and LoadButtonStars replace it from PlayerPrefs, and it keeps its old contents when the key
	/// is absent or the difficulty is not 1 to 3.
	/// </summary>
	public int[] lvlStatus;
	/// <summary>
	/// LoadButtonStars assigns this array itself to lvlStatus when levels are locked, so both
	/// fields then refer to the same array and OnEnable's rewrite of lvlStatus entries also changes
	/// this one.
	/// </summary>
	public int[] lvlUnlocked;
	
	public Renderer[] lvlStar;
	public GameObject[] starSingle;
	public GameObject[] starDouble;
	
	public bool mobile = false;
	public Texture2D buttonTextureLocked;
	public Texture2D buttonTextureUp;
	public Texture2D buttonTextureDown;
	public Texture2D buttonTextureInactive;
	
	public Camera GUICam;
	
	public RaycastHit hit;
	
	public LevelMenu levelSelect;
	
	public ControlsManager controlsManager;
	
	public TouchControlHandler touchControlHandler;
	
	public UISelectSplit selectSplit;
	
	public Transform tHit;
	public GameObject gHit;
	
	public GameObject hitDown;
	
	public Transform tUpHit;
	public GameObject gUpHit;
	
	public Ray ray;
	public LayerMask mask = 8;
	
	public int trialNum;
	public int rightCheck;
	public GameObject tempHit;

	/// <summary>
	/// Copied from touchControlHandler in OnEnable and LoadButtonStars; when true, OnEnable turns
	/// every entry that is not complete into unlocked.
	/// </summary>
	public bool levelsLocked = false;
	
	public object lvlStatusUnlocked;
	
	public GameObject loadingText;
	
	public Material starOn;
	public Material starOff;
	
	/// <summary>
	/// Read from the Hard keys; OnEnable sets them only when storyDiffNum is 3 and the key exists,
	/// otherwise they keep earlier values.
	/// </summary>
	public int stars1;
	public int stars2;
	public int stars3;
	
    /// <summary>
    /// These are serialized public fields rather than constants, so the values saved on the
    /// component in the inspector are the ones OnEnable compares against and writes.
    /// </summary>
    public int levelStatusLocked = -1,
    levelStatusUnlocked = 0,
    levelStatusComplete = 1;
	
	/// <summary>
	/// Set by the first numbered handler to run and cleared only in OnEnable, so later handler
	/// calls do nothing until the component is enabled again; SetSelection also skips its coroutine
	/// while it is set.
	/// </summary>
	public bool loadingBusy = false;
	
	private bool firstPlay = true;
	
	/// <summary>
	/// ScrollListAutoFocus writes the focused item here and UpdateDotsUI then overwrites it with
	/// the dot index, so its value depends on which of them ran last.
	/// </summary>
	public int currentLevel;
	
	/// <summary>
	/// Awake runs before OnEnable, so both per-list arrays exist before ScrollListAutoFocus indexes
	/// trialSceneID; their entries start at 0, so the first UpdateDotsUI call for a list turns dot
	/// 0 off.
	/// </summary>
	public virtual void Awake()
	{
		nextDotToDisable = new int[scrollList.Length];			// makes the size of the nextDotToDisable = to scrollList.Length ( currently 3 )
		trialSceneID = new int[scrollList.Length];				// different from scenenID, this one is stored and the other is the global scene
	}
	
	public virtual void Start()
	{
	}
	
	/// <summary>
	/// dotsUI is one row shared by all lists, and nextDotToDisable remembers per list which dot was
	/// last lit; e.g. with dot 2 lit for list 1, calling (1, 3) sets dot 2 to material 0, dot 3 to
	/// material 1 and records 3. An out-of-range dotNumber throws after the old dot is turned off
	/// and before anything is recorded.
	/// </summary>
	public virtual void UpdateDotsUI( int scrollListNumber, int dotNumber )
	{
			// the material is being set here to deactivate the white dot that has been selected
			dotsUI[nextDotToDisable[scrollListNumber]].renderer.material = dotsUIMaterials[0];
			
			// now its being set to activate the relevant dot
			dotsUI[dotNumber].renderer.material = dotsUIMaterials[1];

		
		// Recording the lit dot is what lets the next call turn it back off; without it older dots
		// would stay lit.
		nextDotToDisable[scrollListNumber] = dotNumber;
		currentLevel = dotNumber;
		
	}
	
	public virtual void resetDots()
	{
		// Leaves nextDotToDisable unchanged, which is harmless because the next UpdateDotsUI only
		// sets that recorded dot to material 0 again; unlike OnDisable it has no null check.
		foreach( GameObject dot in dotsUI )
		{
			dot.renderer.material = dotsUIMaterials[0];
		}
	}
	
	public virtual void SetSelection (){
		// The Select coroutine is started on selectButtons[9] itself, so it runs on that button's
		// object, not on this one.
		if (!loadingBusy) touchControlHandler.mainMenu.selectButtons[9].StartCoroutine(touchControlHandler.mainMenu.selectButtons[9].Select());
	}
	
	// updates arrows visibility within the level selection
	// call this in update to update if they are on or off
	public virtual void ArrowsDotsUpdate()
	{
		// Nothing changes, dots included, while the active list's object is inactive.
		if(scrollList[activeScrollList].gameObject.active)
		{
			// scrollItemCount only ever mirrors flickIndex, here and in both scroll methods.
			scrollItemCount = scrollList[activeScrollList].flickIndex;
			
			// right
			if(scrollItemCount >= scrollList[activeScrollList].Count - 2)
				rightButton.SetActiveRecursively(false);
			else
				rightButton.SetActiveRecursively(true);
		
			// left
			if(scrollItemCount <= 1)
				leftButton.SetActiveRecursively(false);
			else
				leftButton.SetActiveRecursively(true);
			
			// Overrides the edge rules for the middle item; e.g. with Count 3 and index 1 both
			// tests above hide both arrows (1 >= 1 and 1 <= 1), and this turns both back on.
			// Setting active touches only each button's own object, not its children as
			// SetActiveRecursively does.
			if( scrollList[activeScrollList].Count/2 == scrollItemCount && scrollItemCount != 0 )
			{
				leftButton.active = true;
				rightButton.active = true;
			}
				
			
			// At index 0 the right arrow is already on unless Count is 2 or less, where 0 >= Count
			// - 2 hid it; this turns it back on.
			if(scrollItemCount == 0)
				rightButton.active = true;
			
			
			
			// update the circles
			UpdateDotsUI( activeScrollList, scrollList[activeScrollList].flickIndex );
		}
	}
	
	/// <summary>
	/// Button entry points: they start the same Select coroutine as SetSelection but without its
	/// loadingBusy check, then move the list.
	/// </summary>
	public virtual void ScrollRightButton( )
	{
		touchControlHandler.mainMenu.selectButtons[9].StartCoroutine(touchControlHandler.mainMenu.selectButtons[9].Select());
		ScrollRight();
	}
	
	public virtual void ScrollLeftButton(  )
	{
		touchControlHandler.mainMenu.selectButtons[9].StartCoroutine(touchControlHandler.mainMenu.selectButtons[9].Select());
		ScrollLeft();
	}
	
	public virtual void ScrollRight()
	{
		// Input is blocked on every call, even when the list is inactive and nothing scrolls;
		// Unblock clears it 0.9 seconds later.
		controlsManager.blockInput = true;
		StartCoroutine(Unblock());
		
		if(scrollList[activeScrollList].gameObject.active)
		{
			// store active item
			scrollItemCount = scrollList[activeScrollList].flickIndex;
			
			// right
			if(scrollItemCount >= scrollList[activeScrollList].Count - 2)
				rightButton.SetActiveRecursively(false);
			
			// if within the scroll, check if its being avoided and scrolling will go beyond bounds
			switch(scrollItemCount)
			{
			default:
				// The switch has only a default case, so this bound check is all it does: with
				// Count 18, index 17 requests nothing, while index 16 first hides the right arrow
				// above (16 >= 16) and then requests item 17.
				if(scrollItemCount+1 < scrollList[activeScrollList].Count)
				{
					scrollList[activeScrollList].TrialButtonControlScrollToItem( scrollItemCount + 1, scrollList[activeScrollList].minSnapDuration );
				}
					
				break;
			}
			
			// turn on the left if not on already
			if(!leftButton.active)
				leftButton.SetActiveRecursively(true);
			
			
			// The dots follow whatever flickIndex the list reports after the scroll request, not
			// the requested item number.
			UpdateDotsUI( activeScrollList, scrollList[activeScrollList].flickIndex );
		}
		
	}
	
	public virtual void ScrollLeft()
	{
		controlsManager.blockInput = true;
		StartCoroutine(Unblock());
		
		if(scrollList[activeScrollList].gameObject.active)
		{
			// store active item
			scrollItemCount = scrollList[activeScrollList].flickIndex;
	
			// left
			if(scrollItemCount <= 1)
				leftButton.SetActiveRecursively(false);
			
			// if within the scroll, check if its being avoided and scrolling will go beyond bounds
			switch(scrollItemCount)
			{
			default:
				// Index 0 requests nothing; index 1 hides the left arrow above and then requests
				// item 0.
				if(scrollItemCount-1 >= 0)
					scrollList[activeScrollList].TrialButtonControlScrollToItem( scrollItemCount - 1, scrollList[activeScrollList].minSnapDuration );
				break;
			}
			
			// turn on the right if not on already
			if(!rightButton.active)
				rightButton.SetActiveRecursively(true);
			
			UpdateDotsUI( activeScrollList, scrollList[activeScrollList].flickIndex );
		}
	}
	
	/// <summary>
	/// Clears blockInput after 0.9 seconds without checking who set it.
	/// </summary>
	public virtual IEnumerator Unblock()
	{	
		yield return new WaitForSeconds(0.9f);
		controlsManager.blockInput = false;
	}
	
	public virtual void OnDisable()
	{
		// Leaves every non-null dot at the unselected material so the row starts blank on the next
		// enable; nextDotToDisable keeps its values.
		for(int i = 0; i < dotsUI.Length; i++)
		{
			if(dotsUI[i] != null)
				dotsUI[i].renderer.material = dotsUIMaterials[0];
		}
	}
	
	public virtual void OnEnable()
	{
		loadingBusy = false;
		
		// Looked up through the object tagged GUICamera only when no handler is assigned; if no
		// object has that tag this line throws, and a missing component leaves the field null so
		// the uses below throw.
		if (!touchControlHandler) touchControlHandler = (TouchControlHandler) GameObject.FindWithTag("GUICamera").GetComponent(typeof(TouchControlHandler));
		
		loadingText.SetActiveRecursively(false);
		
		// Clears held axis and button state so input from the previous screen does not carry into
		// this one.
		Input.ResetInputAxes();
		
		// find out if the levels are locked
		levelsLocked = touchControlHandler.levelsLocked;
		var storyDiff = touchControlHandler.storyDiffNum;
		
		// Each of difficulties 1, 2 and 3 has its own status key; any other value, or a missing
		// key, keeps the lvlStatus already held.
		switch(storyDiff)
		{
		case 1:
			if (PlayerPrefs.HasKey("ppLevelStatus")) lvlStatus = PlayerPrefsX.GetIntArray("ppLevelStatus");
			break;
		case 2:
			if (PlayerPrefs.HasKey("ppLevelStatus2")) lvlStatus = PlayerPrefsX.GetIntArray("ppLevelStatus2");
			break;
		case 3:
			if (PlayerPrefs.HasKey("ppLevelStatus3")) lvlStatus = PlayerPrefsX.GetIntArray("ppLevelStatus3");
			
			if (PlayerPrefs.HasKey("ppTrial1StarsHard")) {
					stars1 = PlayerPrefs.GetInt("ppTrial1StarsHard");
			} 
			
			if (PlayerPrefs.HasKey("ppTrial2StarsHard")) {
					stars2 = PlayerPrefs.GetInt("ppTrial2StarsHard");
			}
			
			if (PlayerPrefs.HasKey("ppTrial3StarsHard")) {
					stars3 = PlayerPrefs.GetInt("ppTrial3StarsHard");
			}
			
			break;
		}
		
		if( !levelsLocked )
			levelsLocked = touchControlHandler.levelsLocked;
		
		else{
			// Each entry other than complete (1) becomes unlocked (0); e.g. {1, 0, -1, -1} becomes
			// {1, 0, 0, 0}.
			for(var i = 0; i < lvlStatus.Length; i++)
			{
				if(lvlStatus[i] != levelStatusComplete)
				{
					lvlStatus[i] = levelStatusUnlocked;
				}
			}
		}
		// Focusing runs first so ArrowsDotsUpdate reads the list after the scroll request and
		// lights the matching dot.
		ScrollListAutoFocus();
		
		ArrowsDotsUpdate();
	}
	
	public virtual void ScrollListAutoFocus()
	{
		currentLevel = touchControlHandler.sceneID;
		
		int dividedBy = 18;//indivdual list amout
		// The scene number is made 0-based, reduced to its place in an 18-level list and divided
		// into groups of 6: sceneID 20 gives 19, 19 % 18 = 1, 1 / 6 = 0, and sceneID 18 gives 17,
		// 17, 2. sceneID 0 gives -1 % 18 = -1 and -1 / 6 = 0 because C# integer division truncates
		// toward zero, so it lands on item 0; negative values skip focusing.
		if(currentLevel >= 0)
		{
			currentLevel -= 1;
			currentLevel %= dividedBy;
			
			currentLevel /= 6;
			if (trialSceneID[activeScrollList] == 0) trialSceneID[activeScrollList] = currentLevel; else trialSceneID[activeScrollList] = currentLevel;
			scrollList[activeScrollList].ScrollToItem(trialSceneID[activeScrollList], scrollList[activeScrollList].minSnapDuration);
			// selectSplit receives the same 0 to 2 group value that the list was scrolled to.
			selectSplit.currentSelection = currentLevel;
		}
		
	}
	
	public virtual void UpdateScroll()
	{
	}
	
	public virtual void AuxGUIConfigure( int scrollListIndex )
	{
		// scrollListIndex is not checked; a value outside scrollList hides every list and then
		// ArrowsDotsUpdate throws when indexing it.
		activeScrollList = scrollListIndex;
		
		// With sceneID 0 the next ScrollListAutoFocus lands on item 0, as traced there.
		touchControlHandler.sceneID = 0;
		
		// set the active list visibility
		for( int i = 0; i < scrollList.Length; i++ )
			if( i != activeScrollList )
				scrollList[i].gameObject.SetActiveRecursively(false);
			else
				scrollList[i].gameObject.SetActiveRecursively(true);
		
		// reset the dots
		resetDots();
		
		// Refreshing after resetDots lights only the current item's dot for the newly shown list.
		ArrowsDotsUpdate();
	}
	
	public virtual void LoadButtonStars()
	{
		// Reads only lvlStatus, not the star counts OnEnable reads; when levels are already
		// locked, lvlStatus takes the lvlUnlocked array itself rather than a copy.
		if( !levelsLocked ){
			// levelsLocked is refreshed here, but the branch was already chosen from its old
			// value.
			levelsLocked = touchControlHandler.levelsLocked;
			
			var storyDiff = touchControlHandler.storyDiffNum;
			
			switch(storyDiff)
			{
			case 1: // easy
				if (PlayerPrefs.HasKey("ppLevelStatus")) lvlStatus = PlayerPrefsX.GetIntArray("ppLevelStatus");
				break;
			case 2: // Medium
				if (PlayerPrefs.HasKey("ppLevelStatus2")) lvlStatus = PlayerPrefsX.GetIntArray("ppLevelStatus2");
				break;
			case 3: // Hard
				if (PlayerPrefs.HasKey("ppLevelStatus3")) lvlStatus = PlayerPrefsX.GetIntArray("ppLevelStatus3");
				break;
			}
		}
		else{ lvlStatus = lvlUnlocked; }
	}
	
	public virtual void ResetButtons()
	{}
	
	
	public virtual void UIPreLoadConfiguration()
	{
		// Zeroes the active list's stored item so the value from ScrollListAutoFocus is not kept
		// across a level load.
		trialSceneID[activeScrollList] = 0;
	}
	
	//1-25 stage 1
	public virtual void _1()
	{
		// Each numbered handler follows this shape: the busy flag is set first so repeat calls are
		// ignored, audioMgr.UI(1, 1, 1) is called, the active list's stored item is zeroed, the
		// loading text is shown, and the matching LevelMenu load method is called.
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel1();
		}
	}
	
	public virtual void _2()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel2();
		}
	}
	
	public virtual void _3()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel3();
		}
	}
	
	public virtual void _4()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel4();
		}
	}
	
	public virtual void _5()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel5();
		}
	}
	
	public virtual void _6()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel6();
		}
	}
	
	public virtual void _7()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel7();
		}
	}
	
	public virtual void _8()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel8();
		}
	}
	
	public virtual void _9()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel9();
		}
	}
	
	public virtual void _10()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel10();
		}
	}
	
	public virtual void _11()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel11();
		}
	}
	
	public virtual void _12()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel12();
		}
	}
	
	public virtual void _13()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel13();
		}
	}
	
	public virtual void _14()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel14();
		}
	}
	
	public virtual void _15()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel15();
		}
	}
	
	public virtual void _16()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel16();
		}
	}
	
	public virtual void _17()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel17();
		}
	}
	
	public virtual void _18()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel18();
		}
	}
	
	public virtual void _19()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel19();
		}
	}
	
	public virtual void _20()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel20();
		}
	}
	
	public virtual void _21()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel21();
		}
	}
	
	public virtual void _22()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel22();
		}
	}
	
	public virtual void _23()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel23();
		}
	}
	
	public virtual void _24()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel24();
		}
	}
	
	public virtual void _25()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel25();
		}
	}
	
	//26-50 stage 2
	public virtual void _26()
	{
		// _26 to _50 differ from _1 only in which LevelMenu method they call.
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel26();
		}
	}
	
	public virtual void _27()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel27();
		}
	}
	
	public virtual void _28()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel28();
		}
	}
	
	public virtual void _29()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel29();
		}
	}
	
	public virtual void _30()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel30();
		}
	}
	
	public virtual void _31()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel31();
		}
	}
	
	public virtual void _32()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel32();
		}
	}
	
	public virtual void _33()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel33();
		}
	}
	
	public virtual void _34()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel34();
		}
	}
	
	public virtual void _35()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel35();
		}
	}
	
	public virtual void _36()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel36();
		}
	}
	
	public virtual void _37()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel37();
		}
	}
	
	public virtual void _38()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel38();
		}
	}
	
	public virtual void _39()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel39();
		}
	}
	
	public virtual void _40()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel40();
		}
	}
	
	public virtual void _41()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel41();
		}
	}
	
	public virtual void _42()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel42();
		}
	}
	
	public virtual void _43()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel43();
		}
	}
	
	public virtual void _44()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel44();
		}
	}
	
	public virtual void _45()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel45();
		}
	}
	
	public virtual void _46()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel46();
		}
	}
	
	public virtual void _47()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel47();
		}
	}
	
	public virtual void _48()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel48();
		}
	}
	
	public virtual void _49()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel49();
		}
	}
	
	public virtual void _50()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel50();
		}
	}
	
	//51-75 stage 3
	public virtual void _51()
	{
		// Same shape from _51 onward, with _55 as the one exception.
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel51();
		}
	}
	
	public virtual void _52()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel52();
		}
	}
	
	public virtual void _53()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel53();
		}
	}
	
	public virtual void _54()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel54();
		}
	}
	
	public virtual void _55()
	{
		if (!loadingBusy){
			loadingBusy = true;
			// _55 also deselects controlsManager.currentSelected and disables the bambooX buttons
			// before loading starts.
			controlsManager.currentSelected.Deselect();
			bambooX.DisableButtons();
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			// Unlike its neighbours, _55 calls mainMenu.FadeInEasy instead of a LevelMenu method;
			// loadingBusy stays set afterwards as in the other handlers.
			touchControlHandler.mainMenu.FadeInEasy();
		}
	}
	
	public virtual void _56()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel56();
		}
	}
	
	public virtual void _57()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel57();
		}
	}
	
	public virtual void _58()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel58();
		}
	}
	
	public virtual void _59()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel59();
		}
	}
	
	public virtual void _60()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel60();
		}
	}
	
	public virtual void _61()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel61();
		}
	}
	
	public virtual void _62()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel62();
		}
	}
	
	public virtual void _63()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel63();
		}
	}
	
	public virtual void _64()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel64();
		}
	}
	
	public virtual void _65()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel65();
		}
	}
	
	public virtual void _66()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel66();
		}
	}
	
	public virtual void _67()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel67();
		}
	}
	
	public virtual void _68()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel68();
		}
	}
	
	public virtual void _69()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel69();
		}
	}
	
	public virtual void _70()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel70();
		}
	}
	
	public virtual void _71()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel71();
		}
	}
	
	/// <summary>
	/// _72 is the highest-numbered handler in this class.
	/// </summary>
	public virtual void _72()
	{
		if (!loadingBusy){
			loadingBusy = true;
			touchControlHandler.audioMgr.UI( 1, 1, 1 );
			UIPreLoadConfiguration();
			loadingText.SetActiveRecursively(true);
			
			levelSelect.LoadLevel72();
		}
	}
	
	public virtual void Main()
	{

	}

}
