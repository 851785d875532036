/*
 * Sets the text on whichever text component the object carries, a TextMesh or a UI Text. It also
 * puts a TextMesh on the default sorting layer.
 */
using UnityEngine;
using UnityEngine.UI;

public class DescriptionControl : MonoBehaviour
{
	/// <summary>
	/// Applied to the TextMesh only once, in Awake.
	/// </summary>
	public int orderInLayer = 0;

	void Awake()
	{
		TextMesh textMesh = GetComponent<TextMesh>();
		if(textMesh != null){
			textMesh.renderer.sortingLayerName = "default";
			textMesh.renderer.sortingOrder = orderInLayer;
		}
	}

	public void UpdateDescription(string description)
	{
		if(GetComponent<TextMesh>() != null){
			GetComponent<TextMesh>().text = description;
		}
		if(GetComponent<Text>() != null){
			GetComponent<Text>().text = description;
		}
	}
	
}
