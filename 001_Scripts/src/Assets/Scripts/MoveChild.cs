using UnityEngine;

/// <summary>
/// Keeps a ground display on the ground, right under the object it belongs to
/// </summary>
public class MoveChild : MonoBehaviour
{
	void LateUpdate()
	{
		if (transform.parent)
		{
			transform.position = new Vector3(transform.parent.position.x, 0.001f, transform.parent.position.z);
			transform.rotation = Quaternion.Euler(0, transform.parent.eulerAngles.y, 0);
		}
	}
}
