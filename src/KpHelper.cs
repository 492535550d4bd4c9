using UnityEngine;

public static class KpHelper
{
	/// <summary>
	/// Puts item at the container's place, as its child, scaled to ratio of the container's height.
	/// An object with no sprite has no height and keeps its scale.
	/// </summary>
	public static void SetTransformContanierItem(GameObject container, GameObject item, float ratio)
	{
		item.transform.parent = container.transform;
		item.transform.position = container.transform.position;

		float container_height = GetAnyHeight(container);
		float item_height = GetAnyHeight(item);
		if (container_height > 0 && item_height > 0) {
			item.transform.localScale = item.transform.localScale * (container_height * ratio / item_height);
		}
	}

	public static void SetPos(GameObject go, float x, float y)
	{
		go.transform.position = new Vector3(x, y, go.transform.position.z);
	}

	/// <summary>
	/// The height of the first sprite in go or its children, with its scale; 0 with none.
	/// </summary>
	public static float GetAnyHeight(GameObject go)
	{
		tk2dBaseSprite sprite = go.GetComponentInChildren<tk2dBaseSprite>();
		if (sprite == null) {
			return 0;
		}
		return sprite.GetBounds().size.y * sprite.transform.localScale.y;
	}
}
