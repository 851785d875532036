using System;
using UnityEngine;

public class AppExitControl : MonoBehaviour{

    DateTime lastBackButtonPressTime = DateTime.MinValue;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            DateTime newTime = DateTime.UtcNow;
            double secondsSinceLastPress = (newTime - lastBackButtonPressTime).TotalSeconds;

            // The first press starts at MinValue, so it always falls into the toast branch.
            if (secondsSinceLastPress < 3)
            {
                // if we get the back button 2 times in the last 3 second, quit.
                Application.Quit();
            }
            else
            {
            	// Each press more than 3 seconds after the last one resets the window.
            	lastBackButtonPressTime = newTime;
                // more than 3 seconds since the back button was last pressed.
                AndroidJavaClass playerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject> ("currentActivity");
                // A toast must be made on Android's UI thread; DoToast has to exist on the
                // activity.
                activity.Call ("runOnUiThread", new AndroidJavaRunnable
		        (() =>
            	{
                    activity.Call ("DoToast","Tap once more to exit");
	             }
               	 ));
            }
        }
    }
}
