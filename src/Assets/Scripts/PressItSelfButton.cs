/*
 * While this GameObject is the selected UI element, each frame checks every configured cInput
 * command. When one is pressed, it sends a submit event to the paired GameObject, as if that
 * button were pressed. ButtonToActivate is the serializable command-and-target pair set in the
 * Inspector.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class PressItSelfButton : MonoBehaviour
{
    private EventSystem eventSystem;

    private PointerEventData pointer = new PointerEventData(EventSystem.current);

    [SerializeField]
    private List<ButtonToActivate> buttonsToActivate;

    private void Start ()
    {
        eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
    }

    private void Update ()
    {
        if (eventSystem.currentSelectedGameObject == gameObject)
        {
            foreach (ButtonToActivate button in buttonsToActivate)
            {
                if (cInput.GetKeyDown(button.commandToActivate))
                {
                    ExecuteEvents.Execute(button.buttonToActivate, pointer, ExecuteEvents.submitHandler);
                }
            }
        }
    }

    [System.Serializable]
    public class ButtonToActivate
    {
        public string commandToActivate;

        public GameObject buttonToActivate;
    }
}
