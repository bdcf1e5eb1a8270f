/*
 * Builds a horizontal row of star sprites under a given UI parent and returns where the row ends.
 * The static entry points read a star count from the airplane or plane-making table and return
 * zero when it is -1 or the parent is null. Otherwise they reuse a PlaneStarsManager found on a
 * direct child of the parent, or instantiate one from a prefab. SetStars then grows or hides
 * pooled star children to match the count, lays them out, shifts the grid for the chosen alignment
 * and moves the whole bar under the parent.
 */
using UnityEngine;

public class PlaneStarsManager : MonoBehaviour {

	public enum AlignType{
		Left,
		Center,
		Right,
	}

	public GameObject parentObj;
	public GameObject stars;
	public UIGrid Grid;

	private Vector3 SetStars(int count, int depth, Transform parentTransform, Vector3 localPosition, float scale = 1f, AlignType alignType = AlignType.Center)
	{
		// num is the surplus (positive) or shortfall (negative) of star children against count.
		int num = Grid.transform.childCount-count;
		if (num > 0) {
			int startIndex = num;
			// Walking from the last child, the first num children visited are hidden; e.g. 5
			// children and count 3 hide children 4 and 3 and show 2, 1 and 0.
			for (int i = Grid.transform.childCount - 1; i >=0 ; i--) {
				Grid.transform.GetChild (i).gameObject.SetActive (startIndex-- <= 0);
			}
		} else if (num < 0) {
			for (int i = 0; i < -num; i++) {
				NGUITools.AddChild (Grid.gameObject,stars);
			}
		}
		// After stars are added, or when the count already matches, every child is shown,
		// including any hidden by an earlier call with a smaller count.
		if (num <= 0) {
			for (int j = 0; j < Grid.transform.childCount; j++) {
				Grid.transform.GetChild (j).gameObject.SetActive (true);
			}
		}
		for (int i = 0; i < Grid .transform.childCount; i++) {
			GameObject item = Grid.transform .GetChild (i).gameObject;
			if (item.activeSelf) {
				UISprite sprite = item .GetComponent<UISprite> ();
				sprite.depth = depth;
			}
		}

		float starWide = stars.GetComponent<UIWidget>().localSize.x;
		Grid.cellWidth = starWide;
		Grid.cellHeight = starWide;

		// With a 20-wide star and count 3, width is 60, so xOffset is 10 for Left, 10 - 30 = -20
		// for Center and 10 - 60 = -50 for Right.
		float width = starWide* count;
		float xOffset = starWide / 2;
		if (alignType != AlignType.Left) {
			xOffset += alignType != AlignType.Center ? -(2f*width)/2f : -width/2f;
		}
		Grid.transform.localPosition = new Vector3 (xOffset, Grid.transform.localPosition .y, Grid.transform.localPosition .z);
		Grid .Reposition();
		// Reposition lays out the grid now, and repositionNow asks UIGrid to lay it out again on
		// its next update.
		Grid .repositionNow = true;
		NGUITools.SetLayer (parentObj, parentTransform.gameObject.layer);
		parentObj.transform.parent = parentTransform;
		parentObj.transform.localPosition = localPosition;
		parentObj.transform.localScale = new Vector3 (scale, scale, 1);
		parentObj.transform.localRotation = Quaternion.identity;
		if (alignType == AlignType.Left || alignType == AlignType.Right) {
			// For Left or Right, the returned x is just past the row's far edge in the parent's
			// space; e.g. Left at x 100 with width 60 and scale 0.5 gives 130, while Center
			// returns zero.
			float xPos = parentObj.transform.localPosition .x + (alignType != AlignType.Left ? -width : width) * scale;
			return new Vector3(xPos, parentObj.transform.localPosition.y,  parentObj.transform.localPosition.z);
		}
		return Vector3.zero;
	}
	public static Vector3 AddPlanStarsByPlaneId(int planeId, int depth, GameObject parentGameObject, Vector2 localPosition, float scale = 1f, AlignType alignType = AlignType.Center)
	{
		ExlRow row = ExlDataMgr.AirPlane .GetRowById (planeId);
		int count = (int)row.GetRowField (ExlField_AirPlane.PlaneStart);
		if (count == -1) {
			return Vector3.zero;
		}
		if (parentGameObject == null) {
			return Vector3.zero;
		}
		return AddPlanStars(count, depth, parentGameObject, localPosition, scale, alignType);
	}
	public static Vector3 AddPlanStarsByChipId(int chipId, int depth, GameObject parentGameObject, Vector2 localPosition, float scale = 1f, AlignType alignType = AlignType.Center)
	{
		ExlRow row = ExlDataMgr.AirPlaneMake .GetRowById (chipId);
		int count = (int)row.GetRowField (ExlField_AirPlaneMake.ChipStart);
		if (count == -1) {
			return Vector3.zero;
		}
		if (parentGameObject == null) {
			return Vector3.zero;
		}
		return AddPlanStars(count, depth, parentGameObject, localPosition, scale, alignType);
	}

	public static Vector3 AddPlanStars(int count, int depth, GameObject parentGameObject, Vector2 localPosition, float scale = 1f, AlignType alignType = AlignType.Center)
	{
		Transform parentTransform = parentGameObject.transform;
		PlaneStarsManager pPlaneStarsManager = null;
		// Only direct children are searched, and the first PlaneStarsManager found is reused, so
		// repeated calls on one parent update a single bar.
		for (int i = 0; i < parentTransform .childCount; i++) {
			pPlaneStarsManager = parentTransform.GetChild (i).GetComponent<PlaneStarsManager> ();
			if(pPlaneStarsManager != null)
			{
				break;
			}
		}
		if (pPlaneStarsManager == null) {
			GameObject subGameObject = (GameObject)GameAssetCache.LoadPrefab ("Prefabs/Factory/AirPlaneStarsPrefab");
			if(subGameObject == null)
			{
				// Returns zero without creating anything if the star prefab fails to load.
				return Vector3.zero;
			}
			subGameObject = GameObject.Instantiate(subGameObject);
			pPlaneStarsManager = subGameObject.GetComponent<PlaneStarsManager>();
		}
		return pPlaneStarsManager .SetStars (count, depth, parentGameObject.transform, new Vector3(localPosition.x, localPosition.y, 0), scale, alignType);
	}
}
