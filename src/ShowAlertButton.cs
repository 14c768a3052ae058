using UnityEngine;

/// <summary>
/// The reset-scores button. A click opens the PopupResetScore dialog, which hides the level grid
/// and switches off this button's and the back button's colliders while it is open.
/// </summary>
public class ShowAlertButton : MonoBehaviour
{
	/// <summary>
	/// True while the reset dialog is open. PopupResetScore clears it when the dialog closes, and
	/// closes the dialog on Escape only while it is set.
	/// </summary>
	public static bool isAlertEnabled = false;

	public PopupResetScore popupResetScore;

	private bool wasClicked = false;

	void OnMouseDown()
	{
		wasClicked = true;
	}

	/// <summary>
	/// Opens the dialog only when press and release both land on this button.
	/// </summary>
	void OnMouseUp()
	{
		if (wasClicked && !isAlertEnabled)
		{
			wasClicked = false;
			SoundEffect.Play(Sound.MenuTap);
			isAlertEnabled = true;
			// enableObjects is private to PopupResetScore, so it is reached by message.
			popupResetScore.SendMessage("enableObjects", true);
		}
	}

	/// <summary>
	/// Leaving the button cancels the press.
	/// </summary>
	void OnMouseExit()
	{
		wasClicked = false;
	}
}
