using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// The 12 x 12 board. Each cell holds the block placed there, or null.
/// </summary>
public class Grid : MonoBehaviour {

	public int w = 12;
	public int h = 12;
	public Transform[,] grid;
	public bool isDeletionProcessOn;

	void Awake () {
		grid = new Transform[w, h];
	}

	public Vector2 roundVec2 (Vector2 v) {
		return new Vector2 (Mathf.Round (v.x), Mathf.Round (v.y));
	}

	public bool insideBorder (Vector2 pos) {
		return pos.x >= 0 && pos.x < w && pos.y >= 0 && pos.y < h;
	}

	/// <summary>
	/// Finds every full row and column first, then clears them together, so a cell on a full row
	/// and a full column goes once while both lines score 10.
	/// </summary>
	public void checkFullRowsAndColumns () {
		bool[,] clear = new bool[w, h];
		int lines = 0;
		for (int y = 0; y < h; ++y) {
			bool full = true;
			for (int x = 0; x < w; ++x) full &= grid [x, y] != null;
			if (full) {
				lines++;
				for (int x = 0; x < w; ++x) clear [x, y] = true;
			}
		}
		for (int x = 0; x < w; ++x) {
			bool full = true;
			for (int y = 0; y < h; ++y) full &= grid [x, y] != null;
			if (full) {
				lines++;
				for (int y = 0; y < h; ++y) clear [x, y] = true;
			}
		}
		if (lines == 0) return;

		saveManager.score += lines * 10;
		uiController.instance.playStageFull ();
		List<Transform> cells = new List<Transform> ();
		for (int y = 0; y < h; ++y) {
			for (int x = 0; x < w; ++x) {
				if (clear [x, y]) {
					cells.Add (grid [x, y]);
					grid [x, y].DOScale (Vector3.zero, 0.5f);
					grid [x, y] = null;
				}
			}
		}
		isDeletionProcessOn = true;
		StartCoroutine (deleteCells (cells));
	}

	// Cleared cells shrink for 0.5 s before they are destroyed.
	IEnumerator deleteCells (List<Transform> cells) {
		yield return new WaitForSeconds (0.5f);
		foreach (Transform cell in cells) {
			Destroy (cell.gameObject);
		}
		isDeletionProcessOn = false;
	}
}
