using UnityEngine;

public class PlayerDataManager : MonoBehaviour {

	/// <summary>
	/// 每天重置的数据: today's rewarded-video counts.
	/// </summary>
	[System.Serializable]
	public class PlayerNewDayData{
		public int videoGetGold;
		public int videoGetDiamond;
		public int videoGetMoves;
		public int videoGetEnergy;
	}

	private static PlayerDataManager _inter=null;

	/// <summary>
	/// Lazily creates a persistent host object on first access, like TimeManager.
	/// </summary>
	public static PlayerDataManager inter{
		get{
			if(_inter==null){
				GameObject obj=new GameObject();
				obj.name="PlayerDataManager";
				_inter=obj.AddComponent<PlayerDataManager>();
				DontDestroyOnLoad(obj);
			}
			return _inter;
		}
	}

	//金币
	private int m_gold;
	/// <summary>
	/// Saved as soon as it changes.
	/// </summary>
	public int gold{
		get{
			return m_gold;
		}
		set{
			m_gold=value;
			PlayerPrefs.SetInt("Gold",m_gold);
		}
	}

	public PlayerNewDayData playerNewDayData=new PlayerNewDayData();

	//每天可看10次视频得金币
	public bool canGetGoldForVideo{
		get{
			return playerNewDayData.videoGetGold<10;
		}
	}

	/// <summary>
	/// 加载数据; TimeManager.Init must run first, a new day clears today's counts.
	/// </summary>
	public void Init(){
		m_gold=PlayerPrefs.GetInt("Gold");
		if(TimeManager.isNewDay){
			playerNewDayData=new PlayerNewDayData();
			SaveNewDayData();
		}else{
			playerNewDayData.videoGetGold=PlayerPrefs.GetInt("VideoGetGold");
			playerNewDayData.videoGetDiamond=PlayerPrefs.GetInt("VideoGetDiamond");
			playerNewDayData.videoGetMoves=PlayerPrefs.GetInt("VideoGetMoves");
			playerNewDayData.videoGetEnergy=PlayerPrefs.GetInt("VideoGetEnergy");
		}
	}

	//看视频得100金币
	public void GetGoldForVideo(){
		gold+=100;
		playerNewDayData.videoGetGold++;
		SaveNewDayData();
	}

	private void SaveNewDayData(){
		PlayerPrefs.SetInt("VideoGetGold",playerNewDayData.videoGetGold);
		PlayerPrefs.SetInt("VideoGetDiamond",playerNewDayData.videoGetDiamond);
		PlayerPrefs.SetInt("VideoGetMoves",playerNewDayData.videoGetMoves);
		PlayerPrefs.SetInt("VideoGetEnergy",playerNewDayData.videoGetEnergy);
	}
}
