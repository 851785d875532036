/*
 * When the object gets OnTouchUp, opens a native Android picker dialog on the UI thread of the
 * current Unity activity, offering the two value lists in ChosenValue. A proxy callback receives
 * the chosen spinner and picker values and shows them in a toast through the activity's DoToast
 * method.
 */
using UnityEngine;

    public class TestSpinner : MonoBehaviour
    {
        private string number;
        private string period;
        void OnTouchUp(){
            AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            // Android views must be created on the UI thread, so the dialog is built inside a
            // runnable posted there rather than on Unity's own thread.
            activity.Call("runOnUiThread", new AndroidJavaRunnable (() => {
               
                AndroidJavaObject alert = new AndroidJavaObject("com.jalvarix.unityandroidalarm.CustomDialog", activity,"single_picker",
                    new SetChosenValueCallback(),
                    ChosenValue.valuesToChoose,ChosenValue.valuesToChoose2);
                
                alert.Call("setPicker1Min", 1);
                alert.Call("setPicker1Max", 99);
                alert.Call("setPicker1Default", 102);
                alert.Call("show");
			 } 
			));
            
		}

        /// <summary>
        /// Implements the Java listener interface by name, and the Java side calls ready or
        /// cancelled, so these method names and parameter lists must match that interface.
        /// </summary>
        class SetChosenValueCallback : AndroidJavaProxy
        {
            public SetChosenValueCallback() : base("com.jalvarix.unityandroidalarm.DialogListener"){
                
            }
            void cancelled() {

            }
            void ready(string spinner1,string spinner2,int picker1,int picker2)
            {
                AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
                activity.Call("runOnUiThread", new AndroidJavaRunnable (() => {
                    activity.Call("DoToast","Spinner1: "+spinner1+" Spinner2: "+spinner2+" Picker1: "+picker1+" Picker2: "+picker2);
				} 
                    ));
            }
        }
        class ChosenValue {
            public static string[] valuesToChoose = {
                "1","2","3","4","5"
            };
            public static string[] valuesToChoose2 = {
                "Days","Weeks","Months","Years"
            };
        }


    }
