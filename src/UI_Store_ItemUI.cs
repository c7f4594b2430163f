/*
 * View for one store entry: fills price, icon, name and X-count from a StoreItemData and keeps the
 * entry so the manager can read it back on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Store_ItemUI : MonoBehaviour {

    public GUI_Button buyButton;
    public Image icon;
    public Text price;
    public Text itemName;
    public Text getCount;

    UI_StoreManagerUI.StoreItemData m_data;

    public UI_StoreManagerUI.StoreItemData getData
    {
        get
        {
            return m_data;
        }
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetData(UI_StoreManagerUI.StoreItemData data)
    {
        m_data = data;
        price.text = data.price.ToString();
        icon.sprite = data.booster.icon;
        itemName.text = data.name;
        // Shows the count with an X prefix, e.g. X5.
        getCount.text = "X"+data.count;
    }

    /// <summary>
    /// Wires the handler to buyButton, which is why the manager finds this component with
    /// GetComponentInParent.
    /// </summary>
    public void SetNewListener(GUI_Button.OnGUI_ButtonEventClick clickEvent)
    {
        buyButton.SetNewListener(clickEvent);
    }
}
