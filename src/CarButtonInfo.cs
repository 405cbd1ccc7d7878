using UnityEngine;

/// <summary>
/// A car thumbnail of the garage; clicking it shows that car.
/// </summary>
public class CarButtonInfo : MonoBehaviour
{
	private int id;

	public void SetId(int newId)
	{
		id = newId;
	}

	void OnClick()
	{
		Manager.Instance.guiMenuLogic.ShowCar(id);
	}
}
