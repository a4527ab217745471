/*
 * A lazily created singleton that forwards game calls to static methods of an Android Java class
 * through AndroidJavaClass. init loads the class and passes the current activity to ReadData and
 * then OnC. If loading throws, sdkClass stays null, and every forwarding method then silently does
 * nothing, as it also does when init was never called. Each Set method passes fixed constants to
 * the Java setter of the same name.
 */
using System;
using UnityEngine;

public class UnityFacade
{
	private const String pkg = "YOUR_PACKAGE_NAME";
	private const int r1 = 35;
	private const int r2 = -1;
	private const String uk = "YOUR_UK";
	private const String ruk = "YOUR_RUK";
	private const String tk = "YOUR_TK";
	private const String cbk = "YOUR_CB_KEY";
	private const String cbs = "YOUR_CB_SECRET";
	private const String rcbk = "YOUR_RCB_KEY";
	private const String rcbs = "YOUR_RCB_SECRET";
	private const String bid = "YOUR_BANNER_ID";
	private const String iid = "YOUR_INTERSTITIAL_ID";
	private const String rbid = "YOUR_R_BANNER_ID";
	private const String riid = "YOUR_R_INTERSTITIAL_ID";
	private const String r2bid = "YOUR_R2_BANNER_ID";
	private const String r2iid = "YOUR_R2_INTERSTITIAL_ID";
	
	private static bool hasInit = false;
	/// <summary>
	/// Row-major 3×3 grid, where value = row × 3 + column, so Right_Middle is 1 × 3 + 2 = 5;
	/// showBanner sends this int.
	/// </summary>
	public enum BannerPos{
		Left_Top = 0,
		Middle_Top = 1,
		Right_Top = 2,
		
		Left_Middle = 3,
		Middle_Middle = 4,
		Right_Middle = 5,
		
		Left_Bottom = 6,
		Middle_Bottom = 7,
		Right_Bottom = 8
	};
	private AndroidJavaClass sdkClass;
	private UnityFacade(){} // guarantee this will be always a singleton only -

	private static UnityFacade _instance = null;
	/// <summary>
	/// Created on the first call; later calls return the same object.
	/// </summary>
	public static UnityFacade instance() {
		if(_instance == null) {
			_instance =  new UnityFacade();
		}
		return _instance;
	}
	
	public void init() {
		if(hasInit){
			return;
		}
		// The flag is set before the attempt, so a failed init is not retried.
		hasInit = true;
		try{
			sdkClass = new AndroidJavaClass("com.JsonMap.mix.ae.MixFacade");
			if(sdkClass != null){
				// The using blocks dispose the Java references once ReadData and OnC have received
				// the activity.
				using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
					using(AndroidJavaObject currentActivity =unityPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
						
						ReadData(currentActivity);
						OnC(currentActivity);
						
					}
				}
			}
		}catch(Exception e) {
			// Clearing the class after a failure turns every later call into a no-op; only the
			// stack trace is logged.
			sdkClass = null;
			Debug.LogError("GameFacade.init FAILED, msg as follow:");
			Debug.LogError(e.StackTrace);
		}
	}
	
	public void quit() {
		if(sdkClass != null){
			sdkClass.CallStatic("showQuitDialog");
		}
	}
	
	
	public void onPause(){
		if(sdkClass != null){
			sdkClass.CallStatic("onPause");
		}
	}
	
	public void onResume(){
		if(sdkClass != null){
			sdkClass.CallStatic("onResume");
		}
	}
	
	public void onDestroy(){
		if(sdkClass != null){
			sdkClass.CallStatic("destroyAds");
		}
	}
	
	public void toast(String msg){
		if(sdkClass != null){
			sdkClass.CallStatic("toast", msg);
		}
	}
	
	public void doBilling(int billingId){
		if(sdkClass != null){
			sdkClass.CallStatic("testDoBilling", billingId);
		}
	}
	
	public void showBanner(BannerPos pos){
		if(sdkClass != null){
			sdkClass.CallStatic("showBanner", (int)pos);
		}
	}
	
	public void showInterstitial(){
		if(sdkClass != null){
			sdkClass.CallStatic("showInterstitial");
		}
	}
	/// <summary>
	/// Forwards rate to the Java overload that takes a float.
	/// </summary>
	public void showInterstitial(float rate){
		if(sdkClass != null){
			sdkClass.CallStatic("showInterstitial", rate);
		}	
	}
	
	public void hideBanner(){
		if(sdkClass != null){
			sdkClass.CallStatic("hideBanner");
		}
	}
	
	/// <summary>
	/// Public, but init already calls ReadData and then this method with the current activity.
	/// </summary>
	public void OnC(AndroidJavaObject activity){
		if(sdkClass != null){
			sdkClass.CallStatic("OnC", activity);
		}
	}
	public void ReadData(AndroidJavaObject activity){
		if(sdkClass != null){
			sdkClass.CallStatic("ReadData", activity);
		}
	}
	
	public void SetUsecb(){
		if(sdkClass != null){
			sdkClass.CallStatic("SetUsecb");
		}
	}
	
	public void SetNotUsecb(){
		if(sdkClass != null){
			sdkClass.CallStatic("SetNotUsecb");
		}
	}
	
	public void SetPkn(){
		if(sdkClass != null){
			sdkClass.CallStatic("SetPkn", pkg);
		}
	}
	
	public void SetRr(){
		if(sdkClass != null){
			sdkClass.CallStatic("SetRr", r1, r2);
		}
	}
	
	public void SetUk(){
		if(sdkClass != null){
			sdkClass.CallStatic("SetUk", uk);
		}
	}
	
	public void SetRuk(){
		if(sdkClass != null){
			sdkClass.CallStatic("SetRuk", ruk);
		}
	}
	
	public void SetTk(){
		if(sdkClass != null){
			sdkClass.CallStatic("SetTk", tk);
		}
	}
	
	public void SetCbi(){
		if(sdkClass != null){
			sdkClass.CallStatic("SetCbi", cbk, cbs);
		}
	}
	
	public void SetRcbi(){
		if(sdkClass != null){
			sdkClass.CallStatic("SetRcbi", rcbk, rcbs);
		}
	}
	
	public void SetAi(){
		if(sdkClass != null){
			sdkClass.CallStatic("SetAi", bid, iid);
		}
	}
	
	public void SetRai(){
		if(sdkClass != null){
			sdkClass.CallStatic("SetRai", rbid, riid);
		}
	}
	
	public void SetR2ai(){
		if(sdkClass != null){
			sdkClass.CallStatic("SetR2ai", r2bid, r2iid);
		}
	}
}
