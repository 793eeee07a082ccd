/*
 * Lets a UI slider be driven by cInput while this GameObject is selected, and swaps the handle
 * sprite between normal, highlighted and active. The deslected flag records whether the last frame
 * had it unselected. As a result, the highlighted and normal sprites are set only on the frames
 * selection is gained or lost.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OptionsSlider : MonoBehaviour
{
    [SerializeField]
    private Slider sliderToManipulate;

    [SerializeField]
    private Sprite highlightedHandle;

    [SerializeField]
    private Sprite normalHandle;

    [SerializeField]
    private Sprite activeHandle;

    [SerializeField]
    private Image sliderHandle;

    private Animator animator;

    private EventSystem eventSystem;

    private bool deslected;

    private void Start ()
    {
        animator = GetComponent<Animator>();
        deslected = true;
        eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
    }

    private void Update ()
    {
        if (eventSystem.currentSelectedGameObject == gameObject)
        {
            if (deslected)
            {
                deslected = false;
                sliderHandle.sprite = highlightedHandle;
            }

            print("I am selected: " + gameObject.name);

            if (cInput.GetKeyDown("Left"))
            {
                sliderHandle.sprite = activeHandle;

                // Discrete steps apply only to whole-number sliders; for example, 3 becomes 2 on
                // Left. Continuous sliders move only through the axis line below.
                if (sliderToManipulate.wholeNumbers)
                {
                    sliderToManipulate.value--;
                }
            }

            if (cInput.GetKeyDown("Right"))
            {
                sliderHandle.sprite = activeHandle;

                if (sliderToManipulate.wholeNumbers)
                {
                    sliderToManipulate.value++;
                }
            }

            // With no horizontal input, the handle goes from active back to highlighted.
            if (cInput.GetAxisRaw("Horizontal") == 0)
            {
                print("am I here? Axis is 0");
                sliderHandle.sprite = highlightedHandle;
            }

            // Adds axis value times frame time, so full deflection moves the value about one unit
            // per second.
            sliderToManipulate.value += cInput.GetAxis("Horizontal") * Time.deltaTime;
        }
        else if (!deslected)
        {
            deslected = true;
            sliderHandle.sprite = normalHandle;
        }
    }
}
