/*
 * Wraps the Facebook SDK's FB calls for login, logout and feed sharing. Share keeps its arguments
 * in fields. If the SDK is not yet initialised or the user is not logged in, the init or login
 * callback runs Share again with the same values.
 */
using UnityEngine;

public class FBController {

	string shareCaption;
	string shareName;
	string shareLink;

	public FBController(){
		// SetInit, the init callback, does nothing.
		if (!FB.IsInitialized) {
			FB.Init(SetInit,null);
		}
	}

	public void FBLoginLogout() {
		if (!FB.IsLoggedIn) {
			FB.Login("email,publish_actions", LoginCallback);
		} else {
			FB.Logout();
		}
	}

	public void Login(){
		if (!FB.IsLoggedIn) {
			FB.Login("email,publish_actions", LoginCallback);
		}
	}

	public void Logout(){
		if (FB.IsInitialized) {
			if (FB.IsLoggedIn) {
				FB.Logout();
			}
		}
	}

	public void Share(string caption, string name, string link){


		shareCaption = caption;
		shareName = name;
		shareLink = link;

		// Returns at once. Callback repeats the share when initialisation completes.
		if (!FB.IsInitialized) {
			FB.Init(Callback,null);
			return;
		}


		if (!FB.IsLoggedIn) {
			// If this login succeeds, ShareCallback runs Share again, which then reaches the feed
			// call below.
			FB.Login("email,publish_actions", ShareCallback);
		}

		if ( FB.IsLoggedIn ){
			FB.Feed(string.Empty, link, name, caption, string.Empty, "http://www.game-studio.example/epicwin/logo_footer.gif");
		}
	}
	
	public void ShareWithLootName(UnityEngine.UI.Text LootName){
		// Uses the first Text under the object named completedTask0 as the task description.
		UnityEngine.UI.Text completedTaskDescription = (UnityEngine.UI.Text) UnityEngine.GameObject.Find("completedTask0").GetComponentInChildren(typeof(UnityEngine.UI.Text));
		Debug.Log("acquired " + LootName.text + " for: " + completedTaskDescription.text);
		Share("EpicWin for Android and iPhone!", "has just acquired " + LootName.text + " for : " + completedTaskDescription.text, "http://www.game-studio.example/epicwin/");
	}	
	
	private void SetInit() {
	}

	private void LoginCallback(FBResult result) {
		Debug.Log("In login callback");
	}


	private void Callback() {
		Share(shareCaption, shareName, shareLink);
	}

	private void ShareCallback(FBResult result) {
		if( FB.IsLoggedIn ) {
			Share(shareCaption, shareName, shareLink);
		}
	}
	
}
