/*
 * Bridges Unity and native ad SDKs. A single persistent instance tells the Android activity which
 * kind of ad is wanted. It turns numeric result strings sent back from Android or iOS into a call
 * to sdkCallBack, which must be assigned before any result arrives.
 */
using UnityEngine;
using System;

public class PlatformControl : MonoBehaviour {

    public delegate void ADSDKDelegate(bool result);
    public ADSDKDelegate sdkCallBack;    
    // SDKCallBack の番号（正:INTER 負:REWARD 0:NONE。1,2,4,-8,-9 は数値で直接使用）
    public enum enumPoint
    {
        exit = 0,
        startTitle = 3
    }
    public enum Behavior
    {
        BeginAd = 5
    }

    public static PlatformControl Instance { get; private set; }

    private void Awake()
    {
        // Keeps only the first instance. Any later copy destroys its own object, so Instance stays
        // the one that survives scene loads.
        if (Instance) DestroyImmediate(gameObject);
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public static int GuideValue = -1;

    public AndroidJavaObject GetAndroidObject()
    {
        AndroidJavaClass jcActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jodngidiao = jcActivity.GetStatic<AndroidJavaObject>("currentActivity");
        return jodngidiao;
    }

    public void SDKCallBack(params object[] args)
    {
        // Only the sign of the first argument matters: 4 sends INTER and -8 sends REWARD. The
        // argument must be a boxed int, or the cast throws.
        if((int)args[0] > 0)
        {
            GetAndroidObject().Call("UnityCallAndroid", "INTER");
        }else if((int)args[0] < 0){
            GetAndroidObject().Call("UnityCallAndroid", "REWARD");
        }else{
            GetAndroidObject().Call("UnityCallAndroid", "NONE");
        }
    }

    //安卓调Unity
    public void AndroidCallUnity(string value)
    {
        // int.Parse throws on non-numeric text, and values other than 1 or 0 invoke nothing.
        int result = int.Parse(value);        
        if (result == 1)
        {
            sdkCallBack(true);
        }

        if (result == 0)
        {
            sdkCallBack(false);
        }

    }

    //苹果调Unity
    public void IOSCallBack(string value)
    {
        // The result is the second comma-separated field, so "x,1" reports success; a string
        // without a comma throws.
        int result = int.Parse(value.Split(',')[1]);
        if (result == 1)
        {
            sdkCallBack(true);
        }

        if (result == 0)
        {
            sdkCallBack(false);
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
