using UnityEngine;

/// <summary>
/// The big boss's switches, set together with Monster's when the boss dialog is closed.
/// </summary>
public class BigMonster : MonoBehaviour
{
	public static bool AnimationMode = false;
	public static bool IsContinue;
}
