/*
 * Shows Android toast messages from Unity through JNI, kept as one instance reached via Inst.
 * Start fetches the current activity and application context on Android only; showToastOnUiThread
 * stores the text and asks the activity to run showToast on the Android UI thread, which builds
 * and shows a short toast.
 */
using UnityEngine;

public class ShowToastScript : MonoBehaviour
{
	private string toastString;
	private string input;
	AndroidJavaObject currentActivity;
	AndroidJavaClass UnityPlayer;
	AndroidJavaObject context;
	public static ShowToastScript Inst;
	
	void Awake()
	{
		// A second copy destroys its own GameObject, so Inst keeps pointing at the first.
		if (Inst == null) 
		{
			Inst = this;
		}else{ 
			Destroy(gameObject); 
			return;
		}
	}





	void Start ()
	{
	    if(Application.platform == RuntimePlatform.Android) {
	        UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
	        currentActivity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
	        context = currentActivity.Call<AndroidJavaObject> ("getApplicationContext");
	    }
	}
	
	public  void showToastOnUiThread(string toastString)
	{
		// Kept in a field because the runnable takes no arguments; showToast reads it when it runs
		// later.
		this.toastString = toastString;
	    currentActivity.Call( "runOnUiThread", new AndroidJavaRunnable(showToast));
	}   

	private void showToast()
	{
	    Debug.Log (this + ": Running on UI thread");
	    AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
        AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT"));
        toast.Call("show");
    }
}
