/*
 * Lets the user choose one of five quest types for the edited task. Init and each Feat touch first
 * clear every feat_chosen mark. Toggle then marks the chosen feat's child, sets the title text and
 * writes the type to CurrentTask.
 */
using UnityEngine;
using System.Collections.Generic;

public class Feats : MonoBehaviour {
	
	private	static readonly Dictionary<int,string> mapper = new Dictionary<int, string>(){{1,"1-strength"},{2,"2-stamina"},{3,"3-intellect"},{4,"4-social"},{5,"5-spirit"}};
	private static readonly Dictionary<int, string> title_mapper = new Dictionary<int,string>(){{1,"Strength"},{2,"Stamina"},{3,"Intellect"},{4,"Social"},{5,"Spirit"}};
	
	private void Init(EpicWin.Task task) {
		ResetAllFeats ();
		Toggle (task.QuestType);
	}
	
	private void Toggle(int questType) {
		// A type outside 1 to 5 leaves every mark cleared and the task unchanged.
		if(questType < 1 || questType > 5)
			return;
		transform.FindChild (mapper[questType]).FindChild ("feat_chosen").renderer.enabled = true;
		transform.FindChild ("title").GetComponent<TextMesh> ().text = "This quest is a feat of: " + title_mapper [questType];
		EditTaskControl.CurrentTask.QuestType = questType;
	}
	
	private void ResetAllFeats() {
		Transform[] MyTransforms = GetComponentsInChildren<Transform>();
		foreach( Transform trans in MyTransforms ) {
			if( trans.name == "feat_chosen") {
				trans.renderer.enabled = false;
			}
		}
	}
}
