using UnityEngine;

/// <summary>
/// Holds whether a level dialog is up; the top-bar buttons ignore presses while it is set.
/// </summary>
public class LevelSuccessScript : MonoBehaviour
{
	public static bool IsDialogComplete = false;
}
