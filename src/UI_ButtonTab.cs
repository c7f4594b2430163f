/*
 * One tab in a tab bar. It caches its Image, GUI_Button and its Name and Icon children. It
 * switches between a highlighted look (highlight color, name shown, full-size icon) and a plain
 * look (name hidden, icon at 70 percent). Each public method runs Awake itself when its cached
 * reference is null, so calls made before Awake still work.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UI_ButtonTab : MonoBehaviour {

	public enum UIType{
		GameLevel,
		TimeRace,
		OnlineBattle,
		Arsenal,
		Store
	}

	private Image background;
	private GUI_Button button;
	private Cyvotor_TweenRuntime tweenRuntime;
	private Transform nameUI;
	private Transform iconUI;
	
	private int m_id;
	public int id {
		get { return m_id;}
		set { m_id=value;}
	}
	public UIType uiType;
	private bool isHighlight;

	public Color highlightColor=Color.green;
	public Color standardColor=Color.white;

	void Awake () {
		background=GetComponent<Image>();
		button=GetComponent<GUI_Button>();
		tweenRuntime=GetComponentInChildren<Cyvotor_TweenRuntime>();
		// Finds direct children named exactly Name and Icon; Highlight and ClearHighlight need
		// both.
		nameUI=transform.Find("Name");
		iconUI=transform.Find("Icon");
	}

	void Update () {
	
	}
	
	public void SetID (int setID){
		m_id=setID;
	}
	
	public void Highlight (){
		if (nameUI==null)
			Awake();

		background.color=highlightColor;
		nameUI.gameObject.SetActive(true);
		// Both states place the icon at the same spot; only its scale and the name's visibility
		// differ.
		iconUI.localPosition=new Vector3(0,-89,0);
		iconUI.localScale=Vector3.one;
		
	}
	
	public void ClearHighlight (){
		if (nameUI==null)
			Awake();

		background.color=standardColor;
		nameUI.gameObject.SetActive(false);
		iconUI.localPosition=new Vector3(0,-89,0);
		iconUI.localScale=Vector3.one*0.7f;
	}

	public void SetSize (float width,float high){
		if (background==null)
			Awake();
		background.rectTransform.sizeDelta=new Vector2(width,high);
	}

	public void SetNewListener (GUI_Button.OnGUI_ButtonEventClick buttonEvent){
		if (button==null)
			Awake();
		button.SetNewListener(buttonEvent);
	}
}
