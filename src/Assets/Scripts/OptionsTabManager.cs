/*
 * Switches between the options tabs and their panels. Start activates tab 0 and enables tab 2 only
 * when at least one joystick is connected. SelectNext and SelectPrevious cycle through the enabled
 * tabs by sending a submit event to each tab's object. ChangeTab shows the matching panel, reports
 * the tab to MenuController as menu state tab plus three, and reselects after a short delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class OptionsTabManager : MonoBehaviour
{
    [SerializeField]
    private List<Animator> tabAnimators;

    [SerializeField]
    private List<GameObject> panels;

    [SerializeField]
    private MenuController menuController;

    private int currentSelected;

    private EventSystem eventSystem;

    private PointerEventData pointer = new PointerEventData(EventSystem.current);

    /// <summary>
    /// When true, cycling skips tab 2 and wraps between 0 and 1 only.
    /// </summary>
    private bool noJoystick;

    private void Start ()
    {
        tabAnimators[0].SetTrigger("ActiveAba");
        eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();

        print(Input.GetJoystickNames().Length);

        if (Input.GetJoystickNames().Length > 0)
        {
            noJoystick = false;
            print("enabling joystick tab");
            tabAnimators[2].SetTrigger("NormalAba");
            tabAnimators[2].GetComponent<Button>().interactable = true;
        }
        else
        {
            noJoystick = true;
            print("disabling joystick tab");
            tabAnimators[2].ResetTrigger("NormalAba");
            tabAnimators[2].SetTrigger("DisabledAba");
            tabAnimators[2].GetComponent<Button>().interactable = false;
        }

        print("has no joysticks: " + noJoystick);
    }

    public void SelectNext()
    {
        currentSelected++;

        // Wraps past the last enabled tab: with a joystick, 2 goes to 0; without one, 1 goes to 0.
        if (currentSelected > 2 && !noJoystick)
        {
            currentSelected = 0;
        }
        else if (currentSelected > 1 && noJoystick)
        {
            currentSelected = 0;
        }
        ExecuteEvents.Execute(tabAnimators[currentSelected].gameObject, pointer, ExecuteEvents.submitHandler);
    }

    public void SelectPrevious()
    {
        currentSelected--;

        // From 0, wraps to 2 with a joystick or to 1 without one.
        if (currentSelected < 0 && !noJoystick)
        {
            currentSelected = 2;
        }
        else if (currentSelected < 0 && noJoystick)
        {
            currentSelected = 1;
        }

        ExecuteEvents.Execute(tabAnimators[currentSelected].gameObject, pointer, ExecuteEvents.submitHandler);
    }

    public void ChangeTab(int tabToShow)
    {
        StartCoroutine(ChangeTabDelay(tabToShow));
    }

    private IEnumerator ChangeTabDelay(int tabToShow)
    {
        eventSystem.SetSelectedGameObject(null);
        // Tabs 0, 1 and 2 become menu states 3, 4 and 5, which MenuController uses for shortcuts,
        // reselection and defaults.
        menuController.ChangeMenuState(tabToShow + 3);

        for (int i = 0; i < (panels.Count); i++)
        {
            panels[i].SetActive(tabToShow == i);
        }

        // panels[3] is set by the loop and then overridden here: hidden on tab 0, shown on the
        // others with its translations refreshed. The list therefore needs at least four entries.
        if (tabToShow == 0)
        {
            panels[3].SetActive(false);
        }
        else
        {
            panels[3].SetActive(true);
            panels[3].BroadcastMessage("UpdateTranslations", SendMessageOptions.DontRequireReceiver);
        }

        // Waits 0.1 seconds after switching panels, then selects child 0 of the shown panel.
        yield return new WaitForSeconds(0.1f);
        eventSystem.SetSelectedGameObject(panels[tabToShow].transform.GetChild(0).gameObject);
    }

    public void OpenOptions()
    {
        ExecuteEvents.Execute(tabAnimators[0].gameObject, pointer, ExecuteEvents.submitHandler);
    }
}
