/*
 * Redirects one direction of this object's Button navigation once a watched button stops being
 * interactable. Update polls buttonToChange each frame. The first time that button is
 * non-interactable, ChangeNavigation builds an explicit Navigation in which the direction named by
 * navigationToChange points to buttonToSubstitute, while the other three directions keep their
 * current targets. Nothing here reverts the change.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuNavigationChanger : MonoBehaviour
{
    [SerializeField]
    private Button buttonToChange;

    [SerializeField]
    private string navigationToChange;

    [SerializeField]
    private Selectable buttonToSubstitute;

    /// <summary>
    /// Makes the swap happen once, even while buttonToChange stays non-interactable on later
    /// frames.
    /// </summary>
    private bool navigationChanged;

    private Button button;

    // Use this for initialization
    void Start ()
    {
        button = GetComponent<Button>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!buttonToChange.interactable && !navigationChanged)
        {
            navigationChanged = true;
            ChangeNavigation();
        }
    }

    private void ChangeNavigation()
    {
        // Navigation is a struct, so a new value is built and assigned whole. For "Left", say, Up,
        // Down and Right are copied from the current navigation and only Left is replaced.
        Navigation newNav = new Navigation();
        newNav.mode = Navigation.Mode.Explicit;

        if (navigationToChange == "Up")
        {
            newNav.selectOnUp = buttonToSubstitute;
            newNav.selectOnDown = button.navigation.selectOnDown;
            newNav.selectOnLeft = button.navigation.selectOnLeft;
            newNav.selectOnRight = button.navigation.selectOnRight;
        }
        else if (navigationToChange == "Down")
        {
            newNav.selectOnUp = button.navigation.selectOnUp;
            newNav.selectOnDown = buttonToSubstitute;
            newNav.selectOnLeft = button.navigation.selectOnLeft;
            newNav.selectOnRight = button.navigation.selectOnRight;
        }
        else if (navigationToChange == "Left")
        {
            newNav.selectOnUp = button.navigation.selectOnUp;
            newNav.selectOnDown = button.navigation.selectOnDown;
            newNav.selectOnLeft = buttonToSubstitute;
            newNav.selectOnRight = button.navigation.selectOnRight;
        }
        else if (navigationToChange == "Right")
        {
            newNav.selectOnUp = button.navigation.selectOnUp;
            newNav.selectOnDown = button.navigation.selectOnDown;
            newNav.selectOnLeft = button.navigation.selectOnLeft;
            newNav.selectOnRight = buttonToSubstitute;
        }

        button.navigation = newNav;
    }
}
