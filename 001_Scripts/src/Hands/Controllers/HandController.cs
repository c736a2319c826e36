using UnityEngine;

/// <summary>
/// Moves a hand of the avatar with its Razer Hydra controller; the trigger selects, the bumper validates
/// </summary>
public class HandController : MonoBehaviour
{
	public SixenseHands Hand;

	void Update()
	{
		SixenseInput.Controller controller = SixenseInput.GetController(Hand);
		Transform tAvatar = transform.parent;
		RazerController razerController = tAvatar ? tAvatar.GetComponent<RazerController>() : null;
		if (!razerController || !GameObject.Find("SixenseInput"))
			return;

		transform.position = tAvatar.position + controller.Position * razerController.Sensitivity;
		transform.rotation = tAvatar.rotation * controller.Rotation;

		bool bSelecting = controller.GetButton(SixenseButtons.TRIGGER);
		bool bValidate = controller.GetButton(SixenseButtons.BUMPER);
		if (Hand == SixenseHands.RIGHT)
		{
			Interface.setSelectingRight(bSelecting);
			Interface.setValidateRight(bValidate);
		}
		else
		{
			Interface.setSelectingLeft(bSelecting);
			Interface.setValidateLeft(bValidate);
		}
	}
}
