/*
 * Resizes the cells of the attached GridLayoutGroup every frame so that numberofcolumn cells fill
 * the width or height of mark's RectTransform. In rectangle mode the cells are square. Otherwise
 * width and height are set independently.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
public class GridAutoLayout : MonoBehaviour {

    /// <summary>
    /// This is the divisor for every flexible size, and it also serves as the row count for height.
    /// </summary>
    public int numberofcolumn=2;
    public bool flexiblewidth;
    public bool flexibleheight;
    public Transform mark;
    public bool rectangle;

    GridLayoutGroup grid;

    Vector2 newsize = new Vector2();

    void Awake () {
        grid = GetComponent<GridLayoutGroup>();
	}

    // Use this for initialization
    void Start () {
	}

    // Update is called once per frame
    void Update() {
        if (rectangle) {
            // The width left after padding and the gaps between columns is split evenly. For
            // example, width 500, padding 10+10, spacing 20 and 2 columns give (500-20-20)/2 =
            // 230.
            if (flexiblewidth)
                newsize.x = (mark.GetComponent<RectTransform>().rect.width - grid.padding.left - grid.padding.right - (grid.spacing.x * (numberofcolumn -1)))/ numberofcolumn;
            else
                newsize.x = grid.cellSize.x;
            // Square cells copy the width into the height.
            newsize.y = newsize.x;
            grid.cellSize = newsize;
        } else {
            // Height uses the same formula vertically, with numberofcolumn standing in as the
            // number of rows.
            if (flexibleheight)
                newsize.y = (mark.GetComponent<RectTransform>().rect.height - grid.padding.top - grid.padding.bottom - (grid.spacing.y * (numberofcolumn - 1))) / numberofcolumn;
            else
                newsize.y = grid.cellSize.y;
            if (flexiblewidth)
                newsize.x = (mark.GetComponent<RectTransform>().rect.width - grid.padding.left - grid.padding.right - (grid.spacing.x * (numberofcolumn - 1))) / numberofcolumn;
            else
                newsize.x = grid.cellSize.x;
            grid.cellSize = newsize;
        }
    }
}
