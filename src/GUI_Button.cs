using UnityEngine;
using UnityEngine.UI;

public class GUI_Button : Button {

	public delegate void OnGUI_ButtonEventClick(GameObject go);

	/// <summary>
	/// Replaces every click listener; a click hands over this button's GameObject.
	/// </summary>
	public void SetNewListener(OnGUI_ButtonEventClick clickEvent){
		onClick.RemoveAllListeners();
		onClick.AddListener(() => clickEvent(gameObject));
	}

	public void SetText(string text){
		GetComponentInChildren<Text>().text=text;
	}

	//灰色, GUI_Materials on the button or below it
	public void SetGrayShader(){
		GetComponentInChildren<GUI_Materials>().SetGrayShader();
	}

	public void CancelGrayShader(){
		GetComponentInChildren<GUI_Materials>().CancelGrayShader();
	}
}
