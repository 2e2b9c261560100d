/*
 * Resizes grid cells every frame so that col columns and row rows fill the panel. On screens
 * narrower than 1920 pixels it also widens the spacing and reserves 100 pixels of width.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (GridLayoutGroup))]
public class DynamicGrid : MonoBehaviour {

    public int col;
    public int row;

    private void Update () {
        RectTransform contentPanel = GetComponent<RectTransform> ();
        GridLayoutGroup gridLayoutGroup = GetComponent<GridLayoutGroup> ();

        Vector2 spacingValue = gridLayoutGroup.spacing;
        int reservedWidth = 0;

        if ( Screen.width < 1920 ) {
            // Integer division truncates here: a 1420 pixel screen gives 500/5 = 100 spacing on
            // both axes.
            spacingValue.x = Math.Abs (1920 - Screen.width) / 5;
            spacingValue.y = spacingValue.x;
            gridLayoutGroup.spacing = spacingValue;

            reservedWidth = 100;
        }

        // For a panel 1000 wide with col 3 and spacing 100, the cell width is (1000 - 200 - 100) /
        // 3, about 233.3.
        gridLayoutGroup.cellSize = new Vector2 ((contentPanel.rect.width - (col - 1) * spacingValue.x - reservedWidth) / col,
                (contentPanel.rect.height - (row - 1) * spacingValue.y) / row);
    }
}
