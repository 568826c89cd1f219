/*
 * Holds a terrain identifier string as a component on a GameObject.
 */
using UnityEngine;

public class EasyRoads3DTerrainID : MonoBehaviour {
	public string terrainid;
}
