/*
 * Drives the arsenal screen's three pages: guns, red dots and bullets, each a list of ItemData set
 * in the Inspector. Opening a page fills pooled row widgets and then shows the first item's model,
 * its property value, and either a buy button with the price or a choose button. Buying takes gold
 * from PlayerDataManager and unlocks the prefab's component. Choosing assigns the matching static
 * prefab on GameController and saves the item's index in PlayerPrefs; Awake reads these back.
 * pageID, itemID and curShowItem together record what is on screen, and every handler reads them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UI_ArsenalManagerUI : Cyvotor_ComponentSingletonObject<UI_ArsenalManagerUI> {

	public Camera arsenalCamera;

	public UI_Arsenal_ItemUI itemUI;

	public Transform itemUIRoot;

	/// <summary>
	/// One list per page. An item's index in its list is the ID on its row and the value saved as
	/// the player's choice.
	/// </summary>
	public List<ItemData> gunDatas=new List<ItemData>();

	public List<ItemData> sniperMirrorDatas=new List<ItemData>();

	public List<ItemData> bulletDatas=new List<ItemData>();

	[Header("Image")]
	public Image propertyValueIcon;

	[Header("Text")]
	public Text pageNameText;
	public Text introductionText;
	public Text propertyValueName;
	public Text propertyValueText;

	[Header("Buttons")]
	public GUI_Button gunsPageButton;
	public GUI_Button redDotsPageButton;
	public GUI_Button bulletsPageButton;
	public GUI_Button buyButton;
	public GUI_Button chooseButton;

	public Color buttonShowColor=Color.white;
	public Color buttonHideColor=Color.black;

	/// <summary>
	/// pageID picks the list that ShowCurrentItem reads; itemID is curShowItem's index within that
	/// list.
	/// </summary>
	private int pageID;
	private int itemID;
	private ItemData curShowItem;
	/// <summary>
	/// Row widgets reused across pages; rows beyond the current page's item count stay inactive.
	/// </summary>
	private List<UI_Arsenal_ItemUI> itemUIList=new List<UI_Arsenal_ItemUI>();
	private UI_Arsenal_ItemUI curShowItemUI;

	public override void Awake (){
		base.Awake ();

		gunsPageButton.SetNewListener(gunsPageButton_OnClick);
		redDotsPageButton.SetNewListener(redDotsPageButton_OnClick);
		bulletsPageButton.SetNewListener(bulletsPageButton_OnClick);
		buyButton.SetNewListener(buyButton_OnClick);
		chooseButton.SetNewListener(chooseButton_OnClick);

		// Restores the GameController prefabs before any page is shown, so equipped labels are
		// right on first open.
		LoadChooseItem ();
	}

	void Update () {
		
	}

	public void ShowItemList (int id){
		// Hides every pooled row so rows left over from a longer page vanish; SetItemUIList
		// reactivates only the rows it fills.
		HideAllItemUI ();
		SetItemUIList (id);

		switch (id){
		case 0:
			introductionText.text="Choose a Gun to play the game.";
			pageNameText.text="GUNS";
			SetSelectPageButton(gunsPageButton);
			break;
		case 1:
			introductionText.text="Choose a RedDot to play the game.";
			pageNameText.text="RED DOTS";
			SetSelectPageButton(redDotsPageButton);
			break;
		case 2:
			introductionText.text="Choose a Bullet to play the game.";
			pageNameText.text="BULLETS";
			SetSelectPageButton(bulletsPageButton);
			break;
		}
		// Must be set before ShowCurrentItem, which chooses its list by pageID.
		pageID = id;

		// Needs at least one pooled row, which exists once any page with items has been filled.
		curShowItemUI=itemUIList[0];
		ShowCurrentItem (0);
	}

	/// <summary>
	/// 设置Item的UIList.
	/// </summary>
	/// <param name="id">Identifier.</param>
	private void SetItemUIList (int id){
		
		// InitItemInfo rebuilds each item's info from its prefab every time a page opens, so
		// unlock state is reread.
		switch (id){
		case 0:
			for(int n=0;n<gunDatas.Count;n++){
				UI_Arsenal_ItemUI thisItem=GetItemUI(n);
				ItemData thisItemData=gunDatas[n];
				thisItemData.InitItemInfo();
				thisItem.SetItemData(thisItemData,n);
			}
			break;
		case 1:
			for(int n=0;n<sniperMirrorDatas.Count;n++){
				UI_Arsenal_ItemUI thisItem=GetItemUI(n);
				ItemData thisItemData=sniperMirrorDatas[n];
				thisItemData.InitItemInfo();
				thisItem.SetItemData(thisItemData,n);
			}
			break;
		case 2:
			for(int n=0;n<bulletDatas.Count;n++){
				UI_Arsenal_ItemUI thisItem=GetItemUI(n);
				ItemData thisItemData=bulletDatas[n];
				thisItemData.InitItemInfo();
				thisItem.SetItemData(thisItemData,n);
			}
			break;
		}
	}

	/// <summary>
	/// Returns the pooled row at index, or creates one. Rows are requested in order 0, 1, 2, so a
	/// newly appended row always lands at the requested index.
	/// </summary>
	private UI_Arsenal_ItemUI GetItemUI (int index){
		UI_Arsenal_ItemUI result=null;
		if (index<itemUIList.Count) {
			result=itemUIList[index];
		}else{
			result=GetItemUI();
		}
		result.gameObject.SetActive(true);
		return result;
	}
	/// <summary>
	/// 获取Item的UI
	/// </summary>
	/// <returns>The item U.</returns>
	private UI_Arsenal_ItemUI GetItemUI (){
		// New rows go under itemUIRoot and are wired to ItemUI_OnClick once, when created.
		GameObject go=Instantiate(itemUI.gameObject,itemUIRoot);
		UI_Arsenal_ItemUI result=go.GetComponent<UI_Arsenal_ItemUI>();
		result.SetNewListener(ItemUI_OnClick);
		itemUIList.Add(result);
		return result;
	}
	/// <summary>
	/// 隐藏所有UIItem
	/// </summary>
	private void HideAllItemUI (){
		foreach (var item in itemUIList) {
			item.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Turns off the model of every item on all three pages, skipping items without one.
	/// </summary>
	private void HideAllUIObject(){
		foreach (var item in gunDatas){
			if(item.uiObject!=null){
				item.uiObject.SetActive(false);
			}
		}
		foreach (var item in sniperMirrorDatas){
			if(item.uiObject!=null){
				item.uiObject.SetActive(false);
			}
		}
		foreach (var item in bulletDatas){
			if(item.uiObject!=null){
				item.uiObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// 展示赋值Item模型
	/// </summary>
	/// <param name="index">Index.</param>
	private void ShowCurrentItem (int index){
		// Hides the previous model first. If index is past the list's end, curShowItem and itemID
		// stay unchanged while that model stays hidden.
		if(curShowItem!=null){
			curShowItem.uiObject.SetActive(false);
		}

		switch (pageID){
		case 0:
			if (index<gunDatas.Count){
				ItemData thisItemData=gunDatas[index];
				thisItemData.uiObject.SetActive(true);
				curShowItem=thisItemData;
				itemID=index;
			}
			break;
		case 1:
			if (index<sniperMirrorDatas.Count){
				ItemData thisItemData=sniperMirrorDatas[index];
				thisItemData.uiObject.SetActive(true);
				curShowItem=thisItemData;
				itemID=index;
			}
			break;
		case 2:
			if (index<bulletDatas.Count){
				ItemData thisItemData=bulletDatas[index];
				thisItemData.uiObject.SetActive(true);
				curShowItem=thisItemData;
				itemID=index;
			}
			break;
		}
		// Shows the value as a bonus percentage: a value of 15 reads "+15% in game!".
		ShootingPropertyValue thisPropertyValue=curShowItem.itemInfo.propertyValue;
		propertyValueIcon.sprite=thisPropertyValue.icon;
		propertyValueName.text=thisPropertyValue.name.GetLanguage();
		propertyValueText.text="+"+thisPropertyValue.value+"% in game!";

		ShowCurrentButton ();
	}

	/// <summary>
	/// 展示赋值Button
	/// </summary>
	private void ShowCurrentButton (){
		// Unlocked items get the choose button, labelled as equipped when GameController already
		// holds this prefab; locked items get the buy button showing the price.
		if (curShowItem.itemInfo.isUnlock) {
			buyButton.gameObject.SetActive(false);
			chooseButton.gameObject.SetActive(true);
			if (IsEquipped(curShowItem)){
				chooseButton.SetText("Eauipped");
			}else{
				chooseButton.SetText("Choose");
			}
		}else{
			buyButton.gameObject.SetActive(true);
			chooseButton.gameObject.SetActive(false);
			buyButton.SetText(curShowItem.itemInfo.price.ToString());
		}
	}

	private void ItemUI_OnClick (GameObject go){
		UI_Arsenal_ItemUI thisItem=go.GetComponent<UI_Arsenal_ItemUI>();
		curShowItemUI=thisItem;
		// The row's ID equals the item's index in the current page list, set by SetItemData.
		ShowCurrentItem (thisItem.ID);
	}

	private void gunsPageButton_OnClick (GameObject go){
		// Clicking the page already shown does nothing, so the selection is not reset to item 0.
		if (pageID==0)
			return;
		ShowItemList(0);
	}

	private void redDotsPageButton_OnClick (GameObject go){
		if (pageID==1)
			return;
		ShowItemList(1);
	}

	private void bulletsPageButton_OnClick (GameObject go){
		if (pageID==2)
			return;
		ShowItemList(2);
	}

	private void buyButton_OnClick (GameObject go){
		if (curShowItem!=null){

			if(curShowItem.itemInfo.isUnlock) return;

			// Unlock marks both the prefab component and itemInfo as unlocked, so
			// ShowCurrentButton switches to the choose button.
			if (PlayerDataManager.inter.gold>=curShowItem.itemInfo.price){
				PlayerDataManager.inter.gold-=curShowItem.itemInfo.price;
				if (curShowItem.itemPrefab!=null){

					curShowItem.Unlock();

					ShowCurrentButton();
					// curShowItemUI is the shown item's row: set by a row click, and to the first
					// row when a page opens.
					if (curShowItemUI!=null)
						curShowItemUI.SetItemData(curShowItem);
				}
			}else{
				Cyvotor_ComponentSingletonObject<UI_TipsUI>.instance.Show("Not enough gold!");
			}
		}
	}

	private void chooseButton_OnClick (GameObject go){
		if (curShowItem!=null) {		
			// itemType comes from InitItemInfo, based on the component the prefab carries: 0 gun,
			// 1 sniper mirror, 2 bullet.
			switch (curShowItem.itemType){
			case 0:
				GameController.gunPrefab=curShowItem.itemPrefab.GetComponent<ShootingGunController>();
				break;
			case 1:
				GameController.sniperMirrorPrefab=curShowItem.itemPrefab.GetComponent<ShootingSniperMirror>();
				break;
			case 2:
				GameController.bulletPrefab=curShowItem.itemPrefab.GetComponent<ShootingBullet>();
				break;
			}
			// Refreshes the label to equipped; other rows update their own marks in their Update.
			ShowCurrentButton();

			// Saves itemID, curShowItem's index in its list, under the key for its type.
			SaveChooseItem(curShowItem.itemType);
		}
	}

	/// <summary>
	/// All three page buttons get buttonHideColor, then the selected one gets buttonShowColor.
	/// </summary>
	private void SetSelectPageButton (GUI_Button selectButton){
		if(gunsPageButton!=null){
			gunsPageButton.targetGraphic.color=buttonHideColor;
		}
		if(redDotsPageButton!=null){
			redDotsPageButton.targetGraphic.color=buttonHideColor;
		}
		if(bulletsPageButton!=null){
			bulletsPageButton.targetGraphic.color=buttonHideColor;
		}

		if(selectButton!=null){
			selectButton.targetGraphic.color=buttonShowColor;
		}
	}

	/// <summary>
	/// True when any equipped slot's prefab is this item's prefab, whatever page is open;
	/// thisData.itemPrefab must not be null once a slot is set.
	/// </summary>
	public bool IsEquipped (ItemData thisData){
		if (GameController.gunPrefab!=null && 
       	    GameController.gunPrefab.gameObject==thisData.itemPrefab.gameObject){
			return true;
		}
		if (GameController.sniperMirrorPrefab!=null && 
			GameController.sniperMirrorPrefab.gameObject==thisData.itemPrefab.gameObject){
			return true;
		}
		if (GameController.bulletPrefab!=null && 
			GameController.bulletPrefab.gameObject==thisData.itemPrefab.gameObject){
			return true;
		}
		return false;
	}

	private void LoadChooseItem (){
		// Missing keys read as 0, so with nothing saved the first item of each list is equipped if
		// it has a prefab.
		int gunID=PlayerPrefs.GetInt("PlayerChooseGunID");
		int sniperMirrorID=PlayerPrefs.GetInt("PlayerChooseSnipeMirrorID");
		int bulletID=PlayerPrefs.GetInt("PlayerChooseBulletID");

		if (gunID<gunDatas.Count && gunDatas[gunID].itemPrefab!=null){
			GameController.gunPrefab=gunDatas[gunID].itemPrefab.GetComponent<ShootingGunController>();
		}
		if (sniperMirrorID<sniperMirrorDatas.Count && sniperMirrorDatas[sniperMirrorID].itemPrefab!=null){
			GameController.sniperMirrorPrefab=sniperMirrorDatas[sniperMirrorID].itemPrefab.GetComponent<ShootingSniperMirror>();
		}
		if (bulletID<bulletDatas.Count && bulletDatas[bulletID].itemPrefab!=null){
			GameController.bulletPrefab=bulletDatas[bulletID].itemPrefab.GetComponent<ShootingBullet>();
		}
	}

	private void SaveChooseItem (int itemType){
		switch (itemType){
		case 0:
			PlayerPrefs.SetInt("PlayerChooseGunID",itemID);
			break;
		case 1:
			PlayerPrefs.SetInt("PlayerChooseSnipeMirrorID",itemID);
			break;
		case 2:
			PlayerPrefs.SetInt("PlayerChooseBulletID",itemID);
			break;
		}
	}

	/// <summary>
	/// Enables the arsenal camera and always opens on the guns page.
	/// </summary>
	public override void Show (){
		base.Show ();
		arsenalCamera.enabled=true;
		ShowItemList (0);
	}

	public override void Hide (){
		base.Hide ();
		arsenalCamera.enabled=false;
		// Deactivates every model so none stays visible while the camera is off.
		HideAllUIObject ();
	}

	////////////////// Class, Property.../////////////////////

	[System.Serializable]
	public class ItemData {
		/// <summary>
		/// uiObject is the model shown in the arsenal view; itemPrefab is the game prefab whose
		/// component supplies the stats, price and unlock state.
		/// </summary>
		public GameObject uiObject;
		
		public GameObject itemPrefab;

		public ItemInfo itemInfo=new ItemInfo();

		private int m_itemType;
		public int itemType{
			get{return m_itemType;}
		}
		/// <summary>
		/// 赋值 ItemInfo
		/// </summary>
		public void InitItemInfo (){
			// Replaces itemInfo on every call. If the prefab carries several of these components,
			// the last one checked (bullet) sets the info and type. Without a prefab, itemInfo
			// keeps its defaults and itemType its old value, 0 at first.
			itemInfo=new ItemInfo();
			if (itemPrefab!=null){
				ShootingGunController gun=itemPrefab.GetComponent<ShootingGunController>();
				ShootingSniperMirror sniperMirror=itemPrefab.GetComponent<ShootingSniperMirror>();
				ShootingBullet bullet=itemPrefab.GetComponent<ShootingBullet>();
				if (gun!=null){
					gun.Load();
					itemInfo.propertyValue=gun.power;
					itemInfo.icon=gun.icon;
					itemInfo.isUnlock=gun.isUnlock;
					itemInfo.price=gun.price;
					m_itemType=0;
				}
				if (sniperMirror!=null){
					sniperMirror.Load();
					itemInfo.propertyValue=sniperMirror.zoom;
					itemInfo.icon=sniperMirror.icon;
					itemInfo.isUnlock=sniperMirror.isUnlock;
					itemInfo.price=sniperMirror.price;
					m_itemType=1;
				}
				if (bullet!=null){
					bullet.Load();
					itemInfo.propertyValue=bullet.windResistance;
					itemInfo.icon=bullet.icon;
					itemInfo.isUnlock=bullet.isUnlock;
					itemInfo.price=bullet.price;
					m_itemType=2;
				}
			}
		}

		/// <summary>
		/// Unlocks whichever of the three components the prefab carries and mirrors that in
		/// itemInfo; itemPrefab must be set.
		/// </summary>
		public void Unlock (){
			ShootingGunController gun=itemPrefab.GetComponent<ShootingGunController>();
			ShootingSniperMirror sniperMirror=itemPrefab.GetComponent<ShootingSniperMirror>();
			ShootingBullet bullet=itemPrefab.GetComponent<ShootingBullet>();
			if (gun!=null){
				gun.Unlock();
			}
			if (sniperMirror!=null){
				sniperMirror.Unlock();
			}
			if (bullet!=null){
				bullet.Unlock();
			}
			itemInfo.isUnlock=true;
		}
	}

	/// <summary>
	/// Display data copied from the prefab's component by InitItemInfo.
	/// </summary>
	public class ItemInfo{
		public ShootingPropertyValue propertyValue;
		public Sprite icon;
		public bool isUnlock=false;
		public int price;
	}
}
