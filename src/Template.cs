/*
 * Sets up a screen's shared header in Start. Avatar hides the five avatar figures, shows the one
 * matching the active avatar's id and writes the user name. Button shows the optional button
 * unless new loot was just acquired. Title writes and places the title. Each named object must be
 * present and active in the scene, since GameObject.Find returns only active objects.
 */
using EpicWin;
using UnityEngine;
using UnityEngine.UI;

public class Template : MonoBehaviour
{
    public GameObject button;
    public bool showAvatar = true;
    public string title = "Something";

    private void Start()
    {
        Avatar();
        Button();
        Title();
    }

    private void Button()
    {
        if (button != null && VariablesPassing.new_loot_acquired == false)
        {
            button.SetActive(true);
        }
        // The flag is cleared after it is read, so the button stays hidden only on the first
        // screen started after loot is acquired.
        VariablesPassing.new_loot_acquired = false;
    }

    private void Title()
    {
        var titleObject = GameObject.Find("title");
        
        var titleText = titleObject.GetComponent<Text>();
        titleText.text = title;
        // x is 400 without a button reference and 520 with one, even when that button stays
        // hidden.
        titleObject.GetComponent<RectTransform>().anchoredPosition = new Vector2((button == null) ? 400 : 520, -80f); // position
    }

    private void Avatar()
    {
        var dwarf = GameObject.Find("Dwarf_flap_0");
        dwarf.SetActive(false);

        var princess = GameObject.Find("Lady_flap_0");
        princess.SetActive(false);

        var skelly = GameObject.Find("Skelly_flap_0");
        skelly.SetActive(false);

        var meat = GameObject.Find("Meat_flap_0");
        meat.SetActive(false);

        var tree = GameObject.Find("Tree_flap_0");
        tree.SetActive(false);

        var avatar = AvatarRepository.GetActiveAvatar();
        var usernameObject = GameObject.Find("username");
        var username = usernameObject.GetComponent<Text>();
        // With no active avatar the name is "Epic Warrior" and no figure is shown; an id outside 0
        // to 4 also shows none.
        username.text = (avatar == null) ? "Epic Warrior" : avatar.AvatarName;

        // With showAvatar off, every figure stays hidden while the name is still written.
        if (avatar != null && showAvatar)
        {
            switch (avatar.Avatar_ID)
            {
                case 0:
                    dwarf.SetActive(true);
                    break;

                case 1:
                    princess.SetActive(true);
                    break;

                case 2:
                    skelly.SetActive(true);
                    break;

                case 3:
                    meat.SetActive(true);
                    break;

                case 4:
                    tree.SetActive(true);
                    break;
            }
        }
    }
}
