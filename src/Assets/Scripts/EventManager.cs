/*
 * Two static events, for language changes and key reassignments, that scripts subscribe to; each
 * raise method does nothing when nobody subscribed.
 */
using UnityEngine;

public class EventManager : MonoBehaviour {

    public delegate void OnLanguageChange();
    public static event OnLanguageChange LanguageChange;

    public static void LanguageChangedEvent()
    {
        if (LanguageChange != null)
            LanguageChange();
    }

    public delegate void OnKeyReassigned();
    public static event OnKeyReassigned KeyReassigned;

    public static void KeyReassignedEvent()
    {
        if (KeyReassigned != null)
            KeyReassigned();
    }
	
}
