using UnityEngine;

public class UnityListener : MonoBehaviour {
    void Awake()
    {
        gameObject.name = "UnityListener";
        //keep across scene loads
        DontDestroyOnLoad(gameObject);
        UnityFacade.instance().init();
        enabled = false;
    }

    //tells the SDK when the activity is paused
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            UnityFacade.instance().onPause();
        }
    }

    //tells the SDK when the activity regains focus
    void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            UnityFacade.instance().onResume();
        }
    }
    
    void OnApplicationQuit(){
        UnityFacade.instance().onDestroy();
    }

    void paySuccess(string billingId) {
        UnityFacade.instance().toast("buy " + billingId + " success");
    }


    void payFailed(string billingId) {
        UnityFacade.instance().toast("buy " + billingId + " failed");
    }
}
