/*
 * Lays out a row of tabs and switches between five singleton screens, one per UIType. Start sizes
 * and places the tabs, hooks their clicks, hides every screen and shows the one for
 * currentButtonID. A click calls ShowUI, which hides the old screen, lays out the row again and
 * shows the new screen. The selected tab is twice as wide, 20 taller and raised by 10, and the
 * layout reruns whenever children change.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UI_ButtonTabGroup : MonoBehaviour {

	public bool autoWidth=false;

	public UI_ButtonTab[] buttons;

	[SerializeField]
	private UI_ButtonTab.UIType m_currentButtonID;
	public UI_ButtonTab.UIType currentButtonID {
		get { return m_currentButtonID;}
	}

	public float groupWidth=1080;
	public float buttonHigh=100;

	void Start () {
		ResetButtons();

		for (int n=0;n<buttons.Length;n++){
			buttons[n].SetNewListener(button_OnClick);
		}

		HideUI();
		SetUIActive(currentButtonID,true);
	}

	void Update () {
	
	}

	private void ResetButtons (){
		if (buttons.Length<=0)
			return;
		
		// The row is split into one more slot than there are tabs, since the selected tab takes
		// two. For 1080 wide with 3 tabs a slot is 270: widths 270, 540 and 270 for selected index
		// 1, filling 1080.
		float standardWidth=groupWidth/(buttons.Length+1);
		if(autoWidth){
			RectTransform rt=GetComponent<RectTransform>();
			// In autoWidth mode the width comes from the group's own width divided by the same
			// slot count.
			standardWidth = rt.sizeDelta.x /(buttons.Length+1);
		}
		// After the selected tab, x adds one slot, pushing later tabs right to clear its double
		// width.
		float x=0;
		for (int n=0;n<buttons.Length;n++){
			UI_ButtonTab thisButton=buttons[n];
			if (thisButton.uiType==currentButtonID){
				thisButton.SetSize(standardWidth*2,buttonHigh+20);
				// Same trace, selected index 1: tab 0 at 0-405+0=-405, tab 1 at 270-405+135=0, tab
				// 2 at 540-405+270=405.
				thisButton.transform.localPosition=new Vector3(n*standardWidth-buttons.Length*standardWidth*0.5f+standardWidth*0.5f,10,0);
				thisButton.Highlight();
				x=standardWidth;
			}else{
				thisButton.SetSize(standardWidth,buttonHigh);
				thisButton.transform.localPosition=new Vector3(n*standardWidth-buttons.Length*standardWidth*0.5f+x,0,0);
				thisButton.ClearHighlight();
			}
			thisButton.id=n;
		}
	}

	private void button_OnClick (GameObject go){
		ShowUI(go.GetComponent<UI_ButtonTab>().uiType);
	}

	public void ShowUI (UI_ButtonTab.UIType type){
		
		// Reselecting the active tab does nothing.
		if(type==m_currentButtonID) return;

		// The old screen is hidden while m_currentButtonID still names it.
		SetUIActive(m_currentButtonID,false);

		m_currentButtonID=type;
		
		ResetButtons();
		
		SetUIActive(m_currentButtonID,true);

	}

	private void HideUI (){
		// These null checks let the startup hide skip missing screens. SetUIActive has none, so
		// the screen for each type that is shown or hidden must exist.
		if(Cyvotor_ComponentSingletonObject<UI_GameLevelListUI>.instance!=null){
			Cyvotor_ComponentSingletonObject<UI_GameLevelListUI>.instance.Hide();
		}
		if(Cyvotor_ComponentSingletonObject<UI_TimeRaceListUI>.instance!=null){
			Cyvotor_ComponentSingletonObject<UI_TimeRaceListUI>.instance.Hide();
		}
		if(Cyvotor_ComponentSingletonObject<UI_OnlineBattleListUI>.instance!=null){
			Cyvotor_ComponentSingletonObject<UI_OnlineBattleListUI>.instance.Hide();
		}

		if(Cyvotor_ComponentSingletonObject<UI_ArsenalManagerUI>.instance!=null){
			Cyvotor_ComponentSingletonObject<UI_ArsenalManagerUI>.instance.Hide();
		}
		if(Cyvotor_ComponentSingletonObject<UI_StoreManagerUI>.instance!=null){
			Cyvotor_ComponentSingletonObject<UI_StoreManagerUI>.instance.Hide();
		}
	}

	private void SetUIActive (UI_ButtonTab.UIType uiID,bool isShow){

		switch (uiID){
		case UI_ButtonTab.UIType.GameLevel:
			if(isShow){
				Cyvotor_ComponentSingletonObject<UI_GameLevelListUI>.instance.Show();
			}else{
				Cyvotor_ComponentSingletonObject<UI_GameLevelListUI>.instance.Hide();
			}
			break;
		case UI_ButtonTab.UIType.TimeRace:
			if(isShow){
				Cyvotor_ComponentSingletonObject<UI_TimeRaceListUI>.instance.Show();
			}else{
				Cyvotor_ComponentSingletonObject<UI_TimeRaceListUI>.instance.Hide();
			}
			break;
		case UI_ButtonTab.UIType.OnlineBattle:
			if(isShow){
				Cyvotor_ComponentSingletonObject<UI_OnlineBattleListUI>.instance.Show();
			}else{
				Cyvotor_ComponentSingletonObject<UI_OnlineBattleListUI>.instance.Hide();
			}
			break;

		case UI_ButtonTab.UIType.Arsenal:
			if(isShow){
				Cyvotor_ComponentSingletonObject<UI_ArsenalManagerUI>.instance.Show();
			}else{
				Cyvotor_ComponentSingletonObject<UI_ArsenalManagerUI>.instance.Hide();
			}
			break;
		case UI_ButtonTab.UIType.Store:
			if(isShow){
				Cyvotor_ComponentSingletonObject<UI_StoreManagerUI>.instance.Show();
			}else{
				Cyvotor_ComponentSingletonObject<UI_StoreManagerUI>.instance.Hide();
			}
			break;
		}
	}
	/// <summary>
	/// Unity calls this when the set of children changes, so added or removed tabs are laid out
	/// again.
	/// </summary>
	private void OnTransformChildrenChanged() {
		ResetButtons();
	}
}
