/*
 * Stores a terrain identifier string on a game object and has no logic.
 */
using UnityEngine;

public class EasyRoads3DTerrainID : MonoBehaviour
{
	public string terrainid;
}
