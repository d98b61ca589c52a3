using UnityEngine;

/// <summary>
/// Marks the level's map in the scene; entities find it through AIEntity.MapManager.
/// </summary>
public class MapManager : MonoBehaviour {
}
