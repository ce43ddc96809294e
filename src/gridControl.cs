/*
 * Sets the grid cell size once at start: the width is split into Count_target cells less deltaX,
 * and the height is the full height less deltaY.
 */
using UnityEngine;
using UnityEngine.UI;

public class gridControl : MonoBehaviour
{
    public RectTransform rctTranform;

	public int Count_target;

	public GridLayoutGroup grid;

	public int deltaX;

	public int deltaY;

    void Start()
    {
		// For example, a width of 1000 with 4 targets and deltaX 10 gives cells 240 wide.
		grid.cellSize = new Vector2(rctTranform.rect.width / Count_target - deltaX, rctTranform.rect.height - deltaY);
    }
}
