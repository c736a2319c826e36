using UnityEngine;
using System.Collections;

/// <summary>
/// Splits a spawn area into places of one object each, and hands them out
/// </summary>
public class PopObject : MonoBehaviour
{
	// Places left where an object can spawn
	protected ArrayList _alPosCanSpawn = new ArrayList();

	/// <summary>
	/// Splits the horizontal extent of the area into places the size of one object.
	/// </summary>
	/// <param name="goArea">The spawn area.</param>
	/// <param name="bClear">Drop the places left from a previous area.</param>
	protected void Init(GameObject goArea, bool bClear)
	{
		if (bClear)
			_alPosCanSpawn.Clear();

		float fSize = Mathf.Max(VariablesManipulation.iSizeObjects, 1) / 100f;
		Vector3 v3Center = goArea.transform.position;
		Vector3 v3Scale = goArea.transform.lossyScale;
		int iNbX = Mathf.FloorToInt(v3Scale.x / fSize);
		int iNbZ = Mathf.FloorToInt(v3Scale.z / fSize);

		for (int x = 0; x < iNbX; x++)
		{
			for (int z = 0; z < iNbZ; z++)
			{
				_alPosCanSpawn.Add(new Vector3(v3Center.x - v3Scale.x / 2 + fSize * (x + 0.5f),
				                               v3Center.y - v3Scale.y / 2 + fSize / 2,
				                               v3Center.z - v3Scale.z / 2 + fSize * (z + 0.5f)));
			}
		}
	}

	/// <summary>
	/// Gives a place to spawn at; it is used up.
	/// </summary>
	/// <returns>The position.</returns>
	/// <param name="iIndex">Index of the place.</param>
	protected Vector3 GetPosObjectToSpawn(int iIndex)
	{
		Vector3 v3Pos = (Vector3)_alPosCanSpawn[iIndex];
		_alPosCanSpawn.RemoveAt(iIndex);
		return v3Pos;
	}
}
