using UnityEngine;

/// <summary>
/// Static values that persist across scenes: the current level starts at 1 and Park starts false.
/// </summary>
public static class GlobalScript
{
	public static int currentLevel = 1;
	public static bool Park = false;
}
