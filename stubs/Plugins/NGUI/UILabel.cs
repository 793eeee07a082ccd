// Stand-in for the NGUI asset (Tasharen Entertainment): UILabel, a text on an NGUI panel.
// The Player's `screen` shows its text; the game only sets its color.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	[SerializeField] internal string text = "";   // set in the Inspector; the Player reads it

	public Color color = Color.white;
}
