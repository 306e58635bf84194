using UnityEngine;
using System.Collections;

public partial class Spawner
{
    /// <summary>
    /// Greys every cell of the pieces still on offer.
    /// </summary>
    IEnumerator BlackOutRemainingBlocks()
    {
        foreach (Transform obj in ObjList)
        {
            foreach (Transform child in obj)
            {
                child.GetComponent<SpriteRenderer>().color = Color.gray;
            }
        }
        yield return null;
    }

    /// <summary>
    /// Fills the empty cells with grey blocks, row by row, then shows the game-over panel.
    /// </summary>
    IEnumerator FillUpAllRowsAndCols()
    {
        for (int y = 0; y < grid.h; y++)
        {
            for (int x = 0; x < grid.w; x++)
            {
                if (grid.grid[x, y] == null)
                {
                    GameObject block = new GameObject("block");
                    block.transform.position = new Vector2(x, y);
                    SpriteRenderer sr = block.AddComponent<SpriteRenderer>();
                    sr.sprite = uiController.instance.block;
                    sr.color = Color.gray;
                    grid.grid[x, y] = block.transform;
                }
            }
            yield return new WaitForSeconds(0.05f);
        }
        uiController.instance.showGameOverPanel();
    }
}
