/*
 * Rebinds one cInput action from a menu button, using the GameObject's name as the action name and
 * inputType as the binding slot. InputSetUp locks the button and the EventSystem, then starts a
 * coroutine that lets cInput capture a new key and checks each frame for a key or joystick press.
 * When a press ends the wait, the old and new key text go to InputController.SolveDuplicateKeys,
 * the UI is unlocked and KeyReassigned is raised, so every enabled ButtonSetup refreshes its
 * cached oldKey.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ButtonSetup : MonoBehaviour
{
    private string inputToSetUp;
    [SerializeField]
    private int inputType;              //<------ Set this to select the input set up value in the Unity Inspector pane

    private InputController inputController;
    private Selectable selectable;
    private EventSystem eventSystem;
    private bool waitingForInput;
    public string oldKey;
    private PointerEventData pointer = new PointerEventData(EventSystem.current);
	// Use this for initialization
	void Start ()
    {       
        eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
        selectable = gameObject.GetComponent<Selectable>();
        waitingForInput = false;
        inputToSetUp = gameObject.name;
        inputController = GameObject.Find("InputController").GetComponent<InputController>();
        // Caches the current binding text, which the coroutine later passes on as the value before
        // the change.
        StoreCurrentKey();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // While this button is selected and not capturing, MenuConfirm submits it through the
        // submit handler, as a click would.
        if (eventSystem.currentSelectedGameObject == gameObject && !waitingForInput)
        {
            if (cInput.GetKeyDown("MenuConfirm"))
            {
                print("Am I here?");
                ExecuteEvents.Execute(gameObject, pointer, ExecuteEvents.submitHandler);
            }
        }
	}

    void OnEnable()
    {
        EventManager.KeyReassigned += StoreCurrentKey;
    }

    void OnDisable()
    {
        EventManager.KeyReassigned -= StoreCurrentKey;
    }

    public void InputSetUp ()
    {
        selectable.interactable = false;
        // With the EventSystem off, no UI navigation or submit runs while the new key is being
        // captured.
        eventSystem.enabled = false;
        StartCoroutine(WaitForInputSetUp());
    }

    public void StoreCurrentKey()
    {       
        oldKey = cInput.GetText(inputToSetUp, inputType); 
    }

    IEnumerator WaitForInputSetUp()
    {
        waitingForInput = true;

        cInput.ChangeKey(inputToSetUp, inputType, false, false, inputType == 2, inputType == 2, inputType == 1);        

        while (waitingForInput)
        {
            // Type 1 also ends on any keyboard key; for every type, a joystick press ends the
            // wait.
            if (inputType == 1 && Input.anyKeyDown)
            {                
                waitingForInput = false;
            }

            else if (InputReader.AnyJoystickDown())
            {
                waitingForInput = false;
            }

            yield return null;
        }

        inputController.SolveDuplicateKeys(inputType, inputToSetUp, oldKey, cInput.GetText(inputToSetUp, inputType));
        eventSystem.enabled = true;
        selectable.interactable = true;
        EventManager.KeyReassignedEvent();
    }
}
