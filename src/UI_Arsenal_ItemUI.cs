/*
 * One row in the arsenal list. SetItemData fills it with an item's icon, applying a gray shader
 * and lock marker while the item is locked. Each frame it asks the manager whether its item is
 * equipped and shows the equipped marker. Clicks go to the manager through SetNewListener.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Arsenal_ItemUI : MonoBehaviour {

	public Image iconImage;
	public GUI_Button button;
	public Text statusText;

	public GameObject lockUI;
	public GameObject unlockUI;

	private UI_ArsenalManagerUI.ItemData m_itemData;

	private int m_ID;
	public int ID {
		get {return m_ID;}
	}

	private GUI_Materials guiMaterials;

	void Start () {
      
	}

	void Update () {
		// Polled every frame, so a row reacts when another row's item is chosen; SetItemData must
		// have run first.
		if (Cyvotor_ComponentSingletonObject<UI_ArsenalManagerUI>.instance.IsEquipped(m_itemData)){
			unlockUI.SetActive(true);
			statusText.text="Eauipped";
		}else{
			// A row that was just unequipped gets its own status text back.
			if (unlockUI.activeSelf)
				UpdateUI();
			unlockUI.SetActive(false);
		}
	}

	public void SetItemData (UI_ArsenalManagerUI.ItemData setData){
		if (guiMaterials==null){
			guiMaterials=GetComponent<GUI_Materials>();
		}
		m_itemData=setData;
		UpdateUI();
	}

	/// <summary>
	/// setID is the index the manager uses to find the item when this row is clicked.
	/// </summary>
	public void SetItemData (UI_ArsenalManagerUI.ItemData setData,int setID){
		if (guiMaterials==null){
			guiMaterials=GetComponent<GUI_Materials>();
		}
		m_itemData=setData;
		this.m_ID=setID;
		UpdateUI();
	}

	public void UpdateUI (){
		if (m_itemData.itemInfo.icon!=null)
			iconImage.sprite=m_itemData.itemInfo.icon;
		// Unlocked rows drop the gray shader and hide both markers; Update shows unlockUI when the
		// item is equipped.
		if (m_itemData.itemInfo.isUnlock){
			guiMaterials.CancelGrayShader();
			statusText.text="Bullet";
			unlockUI.SetActive(false);
			lockUI.SetActive(false);
		}else{
			guiMaterials.SetGrayShader();
			statusText.text="Lock";
			unlockUI.SetActive(false);
			lockUI.SetActive(true);
		}
	}

	public void SetNewListener (GUI_Button.OnGUI_ButtonEventClick clickEvent){
		button.SetNewListener(clickEvent);
	}
}
