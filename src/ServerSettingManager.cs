/*
 * Downloads a JSON settings file for this client version and applies it. Init starts a coroutine
 * that polls a WWW request, waits and retries when the request errors or connectivity drops, and
 * on success parses the PROD section with MiniJSON. Known keys overwrite shared values in
 * ConstentRes, and every other entry is kept as a string in Setting. IsReceiveSetting turns true
 * only after the section parses in full, while the callback runs after any successful download.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class ServerSettingManager : GenericSingletonClass<ServerSettingManager> {

	public const int CLIENT_VERSION = 102;
	
	public const int RETRY_LIMIT = 3;
	public const float RETRY_TIMER = 5f;

	private ConstentRes.MyCallBack myCallBack = null;
	/// <summary>
	/// With CLIENT_VERSION 102 this gives setting_102_g.json, which is appended to SETTING_URL.
	/// </summary>
	private readonly string SETTING = "setting_" + CLIENT_VERSION + "_g.json";

	private const string PLATFORM = "Android";
	public const string LOCALE_SETTING = "PROD";
	private const string FOR_PROD = "prod";

	private const string SETTING_URL = "https://config.example/game/config/" + FOR_PROD;
	public const string SETTING_CLIENT_VERSION = "CLIENT_VERSION";			// 크라이언트 버전
	public const string SETTING_RESOURCE_URL = "RESOURCE_URL";
	public const string SETTING_SUPPORT_LANG = "SUPPORT_LANG";				// 지원 언어
	public const string SETTING_ENABLE_ADS = "ENABLE_ADS";					// 광고기능 활성여부

	public bool IsReceiveSetting()
	{
		return receiveSetting;
	}

	public Dictionary<string, string> Setting {
		get{ return localeSetting; }
	}

	private int retryCount = 0;

	private bool receiveSetting = false;

	private Dictionary<string, string> localeSetting;

	public override void Awake()
	{
	}

	public void Init()
	{
		// Turns off Unity logging, so none of the Debug.Log calls below print after Init.
		Debug.logger.logEnabled = false;

		Dictionary<string, Dictionary<string,string>> parentObj = new Dictionary<string,Dictionary<string,string>>();

		StartCoroutine(GetServerSetting());
	}

	public void setDownloadedCallBack(ConstentRes.MyCallBack callBack)
	{
		myCallBack = callBack;
	}

	private IEnumerator GetServerSetting()
	{
		// Reset on every attempt, retries included, so callers see false until a parse succeeds.
		receiveSetting = false;
		string settingURL = SETTING_URL + "/" + SETTING;
		
		bool downloadInterrupted = false;
		WWW www = null;

		www = new WWW(settingURL);
		// Polls once per frame until the request finishes or reports an error.
		while (!www.isDone && www.error == null)
		{
			// Losing connectivity marks the attempt as interrupted even while the request is still
			// running.
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				downloadInterrupted = true;
			}

			yield return null;
			if (www.error != null && www.isDone || downloadInterrupted)
				{
					Debug.Log("Error : " + www.error);

					Debug.Log(settingURL);

					// retryCount is not reset in this class, so retries happen at counts 0 through
					// 3 (four in all), and a failure at count 4 only logs and stops.
					if (retryCount > RETRY_LIMIT){
						Debug.Log("Connection Error....Retry time over limit");
					}
					else
					{
						Debug.Log("Connection Error....Retrying Download, waiting " + RETRY_TIMER +"s \n retry count = " + retryCount );

						yield return new WaitForSeconds(RETRY_TIMER);
						downloadInterrupted = false;
						retryCount = retryCount + 1;
						// The retry runs as a nested coroutine, and this one waits for it to
						// finish before going on with its own loop.
						yield return StartCoroutine(GetServerSetting());
					}
				}
		
			if (www.error == null && www.isDone)
			{
				Debug.Log(settingURL);
				Debug.Log(www.text);

				try
				{
					// The top level must be a JSON object; a null or failed cast is caught below
					// and leaves receiveSetting false.
					Dictionary<string,System.Object> multiLocalSetting = ( Dictionary<string, System.Object> ) MiniJSON.Json.Deserialize ( www.text );

					if ( multiLocalSetting.ContainsKey ( LOCALE_SETTING ) )
					{
						Dictionary<string,System.Object> parentObj = ( Dictionary<string, System.Object> ) multiLocalSetting [ LOCALE_SETTING ];
									
						// Rebuilt on each parse, so keys from an earlier download do not carry
						// over.
						localeSetting = new Dictionary<string, string>();

						foreach(KeyValuePair<string,System.Object> entry in parentObj)
						{
							// Matched keys update static values in ConstentRes and are not added
							// to Setting.
							if(entry.Key.CompareTo(ConstentRes.SHARE_KEY) == 0)
							{
								ConstentRes.SHARE_URL = (string)entry.Value;
								Debug.Log("Share Link "+ConstentRes.SHARE_URL);
							}
							else if(entry.Key.CompareTo(ConstentRes.KEY_COST_TIME)==0)
							{
								List<System.Object> list = (List<System.Object> )entry.Value;
								for(int i=0;i<list.Count;i++)
								{
									// ToString followed by Int32.Parse accepts JSON numbers and
									// numeric strings alike, so either 15 or "15" becomes 15.
									ConstentRes.COST_TIME[i] = Int32.Parse(list[i].ToString());
								}
							}
							else if(entry.Key.CompareTo(ConstentRes.KEY_COST_COIN)==0)
							{
								List<System.Object> list = (List<System.Object> )entry.Value;
								for(int i=0;i<list.Count;i++)
								{
									ConstentRes.COST_COIN[i] = Int32.Parse(list[i].ToString());
								}
							}
							else if(entry.Key.CompareTo(ConstentRes.KEY_COST_DROP)==0)
							{
								List<System.Object> list = (List<System.Object> )entry.Value;
								for(int i=0;i<list.Count;i++)
								{
									ConstentRes.COST_DROP[i] = Int32.Parse(list[i].ToString());
								}
							}
							else if(entry.Key.CompareTo(ConstentRes.KEY_COST_BOOST)==0)
							{
								List<System.Object> list = (List<System.Object> )entry.Value;
								for(int i=0;i<list.Count;i++)
								{
									ConstentRes.COST_BOOST[i] = Int32.Parse(list[i].ToString());
								}
							}
							else if(entry.Key.CompareTo(ConstentRes.KEY_LEVEL_TIME_EACH)==0)
							{
								// This value is cast to string first, so it must be a JSON string;
								// InvariantCulture makes "1.5" parse as 1.5 whatever the device
								// locale.
								ConstentRes.LEVEL_TIME_EACH = float.Parse((string)entry.Value, System.Globalization.CultureInfo.InvariantCulture);
							}
							else if(entry.Key.CompareTo(ConstentRes.KEY_LEVEL_COIN_EACH)==0)
							{
								ConstentRes.LEVEL_COIN_EACH = float.Parse((string)entry.Value, System.Globalization.CultureInfo.InvariantCulture);
							}
							else if(entry.Key.CompareTo(ConstentRes.KEY_LEVEL_BOOST_EACH)==0)
							{
								ConstentRes.LEVEL_BOOST_EACH = int.Parse((string)entry.Value);
							}
							else if(entry.Key.CompareTo(ConstentRes.KEY_STEP_COIN)==0)
							{
								ConstentRes.STEP_COIN =  int.Parse((string)entry.Value);
							}
							else if(entry.Key.CompareTo(ConstentRes.KEY_LIST_DIFF_LEVEL)==0)
							{
								List<System.Object> list = (List<System.Object> )entry.Value;
								for(int i=0;i<list.Count;i++)
								{
									// Items are cast to string here, so they must be JSON strings
									// such as ["3","5"], unlike the cost lists.
									ConstentRes.LIST_DIFF_LEVEL[i] = int.Parse((string)list[i]);
								}
							}
							else if(entry.Key.CompareTo(ConstentRes.KEY_LIST_TIME_STEP)==0)
							{
								List<System.Object> list = (List<System.Object> )entry.Value;
								for(int i=0;i<list.Count;i++)
								{
									ConstentRes.LIST_TIME_STEP[i] = float.Parse((string)list[i], System.Globalization.CultureInfo.InvariantCulture);
								}
							}
							else
							{
								// Remaining values must be JSON strings; any other type fails the
								// cast, which stops parsing and leaves receiveSetting false.
								localeSetting.Add(entry.Key,(string)entry.Value);
								Debug.Log("Add: " + entry.Key + " Value:" + entry.Value);
							}
						}

						// Set only when the whole section parsed without an exception.
						receiveSetting = true;

						Debug.Log("Read locale setting from host ,PROD from " + settingURL);
					}
					else
					{
						Debug.LogError("Locale setting not found PROD");
					}
				} catch (Exception exception) {
					Debug.Log("Locale setting error, "+exception.Message);
				}

				// Also runs when the PROD section was missing or failed to parse, so the callback
				// has to check IsReceiveSetting to tell these cases apart.
				if(myCallBack!=null)
				{
					myCallBack();
				}
			}
		}
	}
}
