using UnityEngine;
using System.Collections;
using System.Timers;
using System.IO;


public class ShareManager : GenericSingletonClass<ShareManager> {

	delegate void NATIVE_CALLBACK ();
	NATIVE_CALLBACK myNativeSucessCallBackHolder;
	NATIVE_CALLBACK myNativeFailCallBackHolder;

	public string ScreenshotName = "screenshot.png";
	
	private static ConstentRes.MyCallBack mySucessCallBack = null;
	
	private bool myInitFlag = false,myIsCapturing = false;

	private static ConstentRes.MyCallBack myFailCallBack = null;
	
	void Start()
	{
		myNativeSucessCallBackHolder = new NATIVE_CALLBACK(OnShareSucessCallBack);
		myNativeFailCallBackHolder = new NATIVE_CALLBACK(OnShareFailCallBack);
		myInitFlag = true;
	}

	public void ShareText(string text,string url,string title)
	{
		#if UNITY_ANDROID
		StartCoroutine(delayedShare(null,text,url,title));

		#else

		#endif
	}
	
	public void ShareScreenshotWithText(string text,string url,string title)
	{
		if(myIsCapturing)
		{
			return;
		}
		
		string path = Application.persistentDataPath + "/" + ScreenshotName;

		Debug.Log("path: "+path);

		if (File.Exists(path)){
			File.Delete(path);
		}


		#if UNITY_ANDROID
		Application.CaptureScreenshot(ScreenshotName);
		StartCoroutine(delayedShare(path,text,url,title));
		myIsCapturing = true;
		#else
		#endif
	}
	
	private IEnumerator delayedShare(string screenShotPath,string text,string url,string title)
	{
		if(screenShotPath!=null)
		{
			while (!File.Exists(screenShotPath))
			{
				yield return new WaitForSeconds(0.05f);
			}
		}

		myIsCapturing = false;

		Share(text, screenShotPath, url, title);
	}

	IEnumerator ShareRewardAfterTime(float time) {
		yield return new WaitForSeconds(time);
		OnShareSucessCallBack();
	}

	public void Share(string shareText , string imagePath,string url,string subject = "")
	{
		
		StartCoroutine(ShareRewardAfterTime(1f));

		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

		if(imagePath!=null)
		{			
			AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse","file://" +imagePath);
			intentObject.Call<AndroidJavaObject>("putExtra" , intentClass.GetStatic<string>("EXTRA_STREAM"),uriObject);
			intentObject.Call<AndroidJavaObject>("setType", "image/png");
		}
		else
		{
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		}

		intentObject.Call<AndroidJavaObject>("putExtra" , intentClass.GetStatic<string>("EXTRA_TEXT"),shareText+" "+url);  
		
		intentObject.Call<AndroidJavaObject>("putExtra" , intentClass.GetStatic<string>("EXTRA_SUBJECT"),subject);  
		
		// Show the native share intent chooser
		AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
		currentActivity.Call("startActivity", jChooser);
		
	}

	
	
	public void setShareSucessCallBack (ConstentRes.MyCallBack callback)
	{
		mySucessCallBack = callback;
	}
	
	
	[MonoPInvokeCallbackAttribute(typeof(NATIVE_CALLBACK))]
	static void OnShareSucessCallBack()
	{
		Debug.Log (typeof(ShareManager)+" OnShareSucessCallBack");
		if(mySucessCallBack!=null)
		{
			mySucessCallBack();
		}
	}
	
	[MonoPInvokeCallbackAttribute(typeof(NATIVE_CALLBACK))]
	static void OnShareFailCallBack()
	{
		Debug.Log (typeof(ShareManager)+" OnShareFailCallBack");
		if(myFailCallBack!=null)
		{
			myFailCallBack();
		}
	}

}
