// The 15 mini-games, each built as a prefab that its day cell's relatedGame names.
using UnityEngine;

public static partial class Games
{
	public static GameObject Build(int day, GameObject scoreScreen, GameObject appScreen) => null;
}
