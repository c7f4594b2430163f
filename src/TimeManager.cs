/*
 * Keeps app-wide time data: a lazily created singleton that survives scene loads. Init resets the
 * run counters and calls Load. Load reads two DateTime strings from PlayerPrefs, flags a new day
 * when at least 24 hours have passed since the stored open time, and then stores the current time
 * as the new open time. Update counts whole seconds the app has run and measures the gap between
 * frames. Static SaveGetEnergyTime stamps the last energy time, which getLastEnergyTimeSpace turns
 * into elapsed seconds.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour {

	private static TimeManager _inter=null;
	//最后一次关闭APP时间
	private static System.DateTime lastCloseAppTime;
	//最后一次获取体力时间
	private static System.DateTime lastGetEnergyTime;
	//本次开启总时间
	private static int curRunAppTime;
	//计时器
	private float time;

	/// <summary>
	/// First access builds a GameObject carrying this component and keeps it across scene loads;
	/// later accesses return that same instance.
	/// </summary>
	public static TimeManager inter{
		get{
			if(_inter==null){
				GameObject obj=new GameObject();
				obj.name="TimeManger";
				_inter=obj.AddComponent<TimeManager>();
				DontDestroyOnLoad(obj);
			}
			return _inter;
		}
	}

	//与上一次获取体力的时间差
	public int getLastEnergyTimeSpace{
		get{
			// Whole seconds since lastGetEnergyTime; the cast truncates, so 90.7 seconds elapsed
			// gives 90.
			System.TimeSpan span=new System.TimeSpan(System.DateTime.Now.Ticks)-new System.TimeSpan(lastGetEnergyTime.Ticks);
			return (int)span.TotalSeconds;
		}
	}
	//上次更新帧的时间
	private float fpsTimeNote;
	//间隔固定帧率时间
	private float _fpsTime;
	public float getFpsTime{
		get{
			return _fpsTime;
		}
	}
	//是否新的一天
	private static bool _isNewDay=false;
	public static bool isNewDay{
		get{
			return _isNewDay;
		}
	}

	/// <summary>
	/// 初始化时间管理
	/// </summary>
	public void Init(){
		time=0;
		curRunAppTime=0;
		Load();
	}

	/// <summary>
	/// 加载时间数据
	/// </summary>
	private void Load(){
		//[目前]用最简易的方法读取最后一次关闭App的时间
		string lastCloseTimeString=PlayerPrefs.GetString("LastOpenAppTime");
		if(string.IsNullOrEmpty(lastCloseTimeString)){	//如果还没存过时间，存时间为当前时间。
			lastCloseTimeString=System.DateTime.Now.ToString();
		}
		lastCloseAppTime=System.DateTime.Parse(lastCloseTimeString);
		System.TimeSpan span=new System.TimeSpan(System.DateTime.Now.Ticks)-new System.TimeSpan(lastCloseAppTime.Ticks);
		// At least 24 hours since the stored time, not a calendar change: 23 hours across midnight
		// stays false. Init never clears _isNewDay.
		if(span.TotalDays>=1){
			Debug.Log("New Day!  CurTime:"+System.DateTime.Now.ToString()
			          +"  LastTime:"+lastCloseAppTime.ToString()+"   DaySpan:"+span.TotalDays);
			_isNewDay=true;
		}

		//获取体力最后录入时间
		string lastGetEnergyTimeString=PlayerPrefs.GetString("LastGetEnergyTime");

		//如果没有时间数据，设置玩家创建时间为当前时间
		if(string.IsNullOrEmpty(lastGetEnergyTimeString)){
			lastGetEnergyTimeString=System.DateTime.Now.ToString();
			// Overwrites both the field and the stored key with Now, so a first run starts with
			// zero elapsed energy time.
			SaveGetEnergyTime();
		}
		//设置体力最后录入时间
		lastGetEnergyTime=System.DateTime.Parse(lastGetEnergyTimeString);

		//设置本次APP开启时间为当前时间
		PlayerPrefs.SetString("LastOpenAppTime",System.DateTime.Now.ToString());

		long fileTime=System.DateTime.Now.ToFileTime();
		Debug.Log("Time"+fileTime+"   "+System.DateTime.FromFileTime(fileTime));
	}

	/// <summary>
	/// 保存数据
	/// </summary>
	private void Save(){

	}

	private void Update(){
		//更新当前保存时间属性
		if(Time.time-time>=1){
			time=Time.time;
			curRunAppTime+=1;
		}
		// Gap since the previous Update, read through getFpsTime.
		_fpsTime=Time.time-fpsTimeNote;
		fpsTimeNote=Time.time;
	}

	void OnApplicationFocus(){
	}
	
	void OnApplicationPause(){
		Save();
	}
	
	void OnApplicationQuit(){
		Save();
	}
	
	void OnDisable(){
		Save();
	}

	void OnDestroy(){
		Save();
	}

	/// <summary>
	/// 保存最后获取体力的时间
	/// </summary>
	public static void SaveGetEnergyTime(){
		lastGetEnergyTime = System.DateTime.Now;
		PlayerPrefs.SetString("LastGetEnergyTime",lastGetEnergyTime.ToString());
	}
}
