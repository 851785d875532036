/*
 * Opens a loot detail panel. A tap, or a call to GainLootSlideIn, runs StartSlideIn. That fills
 * the panel with the loot's picture, name, description and the tasks it was awarded for, or with a
 * locked look and disabled share buttons when none were acquired. It then hides the main Panel,
 * header texts and a switch, stops the scroll view and shows the Done button. The loot id, panel
 * and task count go into VariablesPassing, so ScrollValueChange, on any instance, can clamp the
 * panel's scroll. Scene objects are found by name.
 */
using EpicWin;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SlideLootPanelIn : MonoBehaviour
{
    public string lootID;
    public GameObject lootPanel;
    public GameObject scrollViewObject;
    public GameObject goldText;
    public GameObject milesText;
    public GameObject lootCollectedText;
    public GameObject lootIcon;
    private static int numberOfTasks;
    /// <summary>
    /// Static, so every instance shares one start point; a release is compared with the start
    /// recorded by whichever instance last saw a Began touch.
    /// </summary>
    private static Vector2 touchPos = new Vector2(0, 0);
    private RectTransform lootPanelRectTransform;

    private void OnTouchBegins()
    {
        // Only the first touch is read, and only its Began phase records a start.
        var touch = Input.GetTouch(0);
        var phase = touch.phase;
        if (phase == TouchPhase.Began)
        {
            touchPos = touch.position;
        }
    }

    private void OnTouchUp()
    {
        var touch = Input.GetTouch(0);
        var phase = touch.phase;
        if (phase == TouchPhase.Ended)
        {
            var touchUpPos = touch.position;
            DragDecision(touchUpPos);
        }
    }

    private void DragDecision(Vector2 touchUpPos)
    {
        // Example: a start of (100, 200) and a release of (110, 215) give x = -10 and y = -15,
        // both within 21, so it counts as a tap. A release at (130, 200) gives x = -30 and is
        // ignored as a swipe.
        var x = touchPos[0] - touchUpPos[0];
        var y = touchPos[1] - touchUpPos[1];
        float epsilon = 21;

        if (x < -epsilon || x > epsilon || y < -epsilon || y > epsilon)
        {
            return;
        }

        // Tap not swipe
        StartSlideIn();
    }

    public IEnumerator GainLootSlideIn()
    {
        // The id comes from VariablesPassing instead of the serialized field. The icon is found by
        // the "(Clone)" suffix Unity appends to instantiated objects, so that copy must already
        // exist in the scene.
        lootID = VariablesPassing.loot_ID;
        scrollViewObject = GameObject.Find("ScrollView");
        lootPanel = scrollViewObject.transform.FindChild("LootPanel").gameObject;
        goldText = GameObject.Find("goldText");
        milesText = GameObject.Find("milesText");
        lootCollectedText = GameObject.Find("LootCollectedText");
        lootIcon = GameObject.Find("loot" + lootID + "(Clone)");
        StartSlideIn();
        // All the work happens before the single yield, so the panel opens on the coroutine's
        // first step.
        yield return null;
    }

    private void StartSlideIn()
    {
        VariablesPassing.loot_ID = lootID;
        VariablesPassing.lootPanel = lootPanel;
        // Convert.ToInt32 throws on a non-numeric id. This count includes acquired records whose
        // task no longer exists, unlike numberOfTasks below.
        VariablesPassing.lootPanelNumberOfTasks = LootsAcquiredRepository.getAcquiredLoot(System.Convert.ToInt32(lootID)).Count();

        Debug.Log("StartSlideIn started " + lootID);
        var screenWidth = VariablesPassing.screenWidthRatio;
        var screenHeight = VariablesPassing.screenHeightRatio;
        var screenHalfUnityWidth = Settings.screenHalfUnityWidth * 2;
        // Example: a half width of 5 doubles to 10; with ratios 9 and 16 this gives 10 × 16 / 9 ≈
        // 17.8, and border ≈ 3.56.
        var screenHalfUnityHeight = (screenHalfUnityWidth * screenHeight) / screenWidth;
        var border = 0.2f * screenHalfUnityHeight;

        var rectTransform = (RectTransform)GameObject.Find("Panel").GetComponent(typeof(RectTransform));
        var rectTransformPosition = rectTransform.localPosition;

        lootPanelRectTransform = (RectTransform)lootPanel.GetComponent(typeof(RectTransform));
        var lastMiles = LootsAcquiredRepository.getNextLootOnTarget().Miles;
        // Takes x and z from the main Panel's local position and keeps the loot panel's own y.
        lootPanelRectTransform.position = new Vector3(rectTransformPosition[0], lootPanelRectTransform.position[1], rectTransformPosition[2]);
        lootPanel.SetActive(true);

        var cardImage = GameObject.Find("lootItemofInterest").GetComponent<Image>();
        var loot = LootsRepository.GetLoot(System.Convert.ToInt32(lootID));
        // lootIcon must already be set, from the inspector or from GainLootSlideIn, or this
        // dereference fails.
        cardImage.sprite = lootIcon.GetComponent<SpriteRenderer>().sprite;

        var LootName = GameObject.Find("LootNameText").GetComponent<Text>();
        var LootDes = GameObject.Find("LootDesText").GetComponent<Text>();


        // specific loot id passed in
        var acquiredLoot = LootsAcquiredRepository.getAcquiredLoot(System.Convert.ToInt32(lootID));
        if (acquiredLoot.Count() > 0)
        {
            var enumerator = acquiredLoot.GetEnumerator();
            cardImage.color = new Color(0.996f, 0.996f, 0.996f, 1f);
            LootName.text = loot.Name;
            LootDes.text = loot.Desc;
            var count = 0;
            while (enumerator.MoveNext())
            {
                // Each acquired record names a quest. Records whose task is missing are skipped
                // without advancing count, so the shown rows stay contiguous.
                var task = TaskRepository.GetTask(enumerator.Current.Quest_ID);
                if (task != null)
                {
                    var obj = InstantiateTaskGameObject(task, count);
                    obj.name = "completedTask" + count;
                    var xform = (RectTransform)obj.GetComponent(typeof(RectTransform));
                    xform.anchorMin = new Vector2(0.5f, 0.5f);
                    xform.anchorMax = new Vector2(0.5f, 0.5f);
                    // This world position replaces the anchored origin set during instantiation;
                    // rows 0, 1 and 2 land at y -3, -4.3 and -5.6.
                    xform.position = new Vector2(0, -3 - 1.3f * count);
                    GameObject.Find("AwardedFor").GetComponent<Text>().enabled = true;
                    ((BoxCollider)xform.GetComponent(typeof(BoxCollider))).enabled = false; // disable taskPrefabControl on assignTaskPanel
                    ((BoxCollider)xform.GetChild(2).GetComponent(typeof(BoxCollider))).enabled = false; // disable taskCheckControl on assignTaskPanel

                    count++;
                }
            }
            // The panel grows by 1.3 per shown row, added to its current height; three rows add
            // 3.9.
            lootPanelRectTransform.sizeDelta = new Vector2(lootPanelRectTransform.sizeDelta.x, lootPanelRectTransform.sizeDelta.y + 1.3f * count);
            numberOfTasks = count;
        }
        else
        {
            // Unacquired loot gets a dark tint and placeholder text. The sharing groups below are
            // disabled, with their labels recolored to match ShareThis.
            cardImage.color = new Color(0.156f, 0.09f, 0.0f, 1f);
            LootName.text = "????????";
            LootDes.text = "Keep going!";
            GameObject.Find("AwardedFor").GetComponent<Text>().enabled = false;
           
            var textFromButton = GameObject.Find("ShareThis").GetComponent<Text>();
            textFromButton.text = "Can't Share";
            
            GameObject.Find("facebookIconL").GetComponent<Button>().enabled = false;
            GameObject.Find("facebookIcon").GetComponent<Button>().enabled = false;            
            GameObject.Find("facebookIconR").GetComponent<Button>().enabled = false;
            var facebookIconText = GameObject.Find("facebookIconText");
            facebookIconText.GetComponent<Text>().color = textFromButton.color;
            facebookIconText.GetComponent<Button>().enabled = false;

            GameObject.Find("facebookLogoutL").GetComponent<Button>().enabled = false;
            GameObject.Find("facebookLogout").GetComponent<Button>().enabled = false; 
            GameObject.Find("facebookLogoutR").GetComponent<Button>().enabled = false; 
            var facebookLogoutText = GameObject.Find("facebookLogoutText");
            facebookLogoutText.GetComponent<Text>().color = textFromButton.color; 
            facebookLogoutText.GetComponent<Button>().enabled = false; 

            GameObject.Find("gPlusIconL").GetComponent<Button>().enabled = false;
            GameObject.Find("gPlusIcon").GetComponent<Button>().enabled = false;
            GameObject.Find("gPlusIconR").GetComponent<Button>().enabled = false;
            var gPlusIconText = GameObject.Find("gPlusIconText");
            gPlusIconText.GetComponent<Text>().color = textFromButton.color;
            gPlusIconText.GetComponent<Button>().enabled = false;

        }

        // The badge shows only when more than one was acquired: a count of 1 hides it, and a count
        // of 3 shows "3" with the circle.
        var countText = cardImage.transform.Find("lootcount");
        if (countText != null)
        {
            countText.GetComponent<TextMesh>().text = acquiredLoot.Count().ToString();
            var lootCircle = cardImage.transform.Find("lootcircle");
            if (acquiredLoot.Count() > 1)
            {
                countText.GetComponent<MeshRenderer>().enabled = true;
                if (lootCircle != null)
                    lootCircle.GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                countText.GetComponent<MeshRenderer>().enabled = false;
                if (lootCircle != null)
                    lootCircle.GetComponent<SpriteRenderer>().enabled = false;
            }
        }

        if (goldText != null)
            goldText.SetActive(false);
        // lootCollectedText is hidden only when milesText is absent.
        if (milesText != null)
            milesText.SetActive(false);
        else if (lootCollectedText != null)
            lootCollectedText.SetActive(false);

        scrollViewObject.GetComponent<ScrollRect>().enabled = false;
        
        var panel = GameObject.Find("Panel");
        // Panel is deactivated only after its position was read above; GameObject.Find does not
        // return inactive objects, so it could not be found afterwards.
        panel.SetActive(false);
        var lootSwitch = GameObject.Find("Lootswitch");
        // When Lootswitch is absent, MapSwitch must exist, or the deactivation throws.
        if (lootSwitch != null)
        {
            lootSwitch.SetActive(false);
        }
        else
        {
            GameObject mapSwitch = GameObject.Find("MapSwitch");
            mapSwitch.SetActive(false);
        }

        var doneButton = GameObject.Find("DoneButton");
        doneButton.GetComponent<Image>().enabled = true;
        var doneButtonText = GameObject.Find("doneButtonText");
        doneButtonText.GetComponent<Text>().enabled = true;
    }

    public void ScrollValueChange(Vector2 vect2)
    {
        // State comes from VariablesPassing, so this works on an instance other than the one that
        // opened the panel. The panel's y is clamped into the range from 0 to a maximum set by the
        // task count.
        lootPanel = VariablesPassing.lootPanel;
        lootPanelRectTransform = (RectTransform)lootPanel.GetComponent(typeof(RectTransform));
        var lootPanelNumberOfTasks = VariablesPassing.lootPanelNumberOfTasks;
        if (lootPanelRectTransform.position[1] < 0)
        {
            lootPanelRectTransform.position = new Vector3(lootPanelRectTransform.position[0], 0, lootPanelRectTransform.position[2]);
        }
        var shortenedNumber = (lootPanelNumberOfTasks - 2 <= 0) ? 0 : lootPanelNumberOfTasks - 2; // 2 tasks will not need scrolling
        // Example: five tasks give shortenedNumber 3 and a maximum of 1.4 × 3 + 0.2 = 4.4; two
        // tasks give 0.2; one or zero tasks give 0.
        if (lootPanelRectTransform.position[1] > 1.4f * shortenedNumber + (lootPanelNumberOfTasks >= 2 ? 0.2f : 0))
        {
            lootPanelRectTransform.position = new Vector3(lootPanelRectTransform.position[0], 1.4f * shortenedNumber + (lootPanelNumberOfTasks >= 2 ? 0.2f : 0), lootPanelRectTransform.position[2]);
        }
    }

    private GameObject InstantiateTaskGameObject(Task task, int count)
    {
        // Rows here use taskPrefab with TaskControl and are parented to lootPanel, not to the
        // completed list.
        var taskPrefabObject = (GameObject)Instantiate(Resources.Load("taskPrefab"));

        var taskControl = taskPrefabObject.GetComponent<TaskControl>();
        taskControl.SetParent(lootPanel);
        taskControl.SetTask(task);
        taskControl.SetPositionIndex(count);
        taskControl.GetComponent<RectTransform>().anchoredPosition = GetAnchoredPosition();
        taskControl.UpdateOriginalPosition();
        return taskPrefabObject;
    }

    private Vector3 GetAnchoredPosition()
    {
        // Always the origin; StartSlideIn places each row by world position afterwards.
        return new Vector2(0, 0);
    }
}
