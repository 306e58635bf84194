/*
 * Handles one draggable block piece: pressing records the time and a return spot, dragging makes
 * it follow the pointer, and releasing rotates it on a quick tap and then tries to drop it. A drop
 * succeeds only when each child cell is inside the border and not held by another piece. The piece
 * then snaps, writes its cells into the shared grid, triggers line clearing and notifies the
 * spawner; otherwise it tweens back.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class Group : MonoBehaviour {

	private float lastFall;
	private float fallDownTime;
	Grid grid;
	private Vector3 initialTouch;
	private Vector2 startPosition;
	bool oneClick;
	private DateTime touchStartTime;
	private Vector2 initialPosition;
	private float[] delay = { 0.6f , 0.5f , 0.4f , 0.3f , 0.25f , 0.2f };


	public bool rotationValid = true;
	public bool touchEnabled = true;
	private Vector3 initialTouchP;
	void Start () {
		grid = GameObject.Find ("spawner").GetComponent<Grid> ();
		Vector3 temp = transform.position;
		temp.y += 4;
		startPosition = temp;
	}



	bool isValidGridPos() {
		foreach (Transform child in transform) { 
			Vector2 v = grid.roundVec2 (child.position);
			
			// Not inside Border?
			if (!grid.insideBorder (v)) {
				return false;
			}

			// Cells held by this piece's own children do not block, so a piece can be checked
			// where it already sits.
			if (grid.grid [(int)v.x, (int)v.y] != null && grid.grid [(int)v.x, (int)v.y].parent != transform) {
				return false;
			}
				
		}
		return true;
	}

	bool updateGrid() {
		// Remove old children from grid
		for ( int y = 0 ; y < grid.h ; ++y) {
			for (int x = 0; x < grid.w; ++x) {
				if( grid.grid[x , y] != null && grid.grid[x , y].parent == transform )
				{
					grid.grid[x , y] = null;
				}
			}
		}


		if (isValidGridPos()) {
			// It's valid. Update grid with new children
			foreach(Transform child in transform ) {
				if (child.childCount == 0) { 
								Vector2 v = grid.roundVec2 (child.position);
								grid.grid [(int)v.x, (int)v.y] = child;
						} 
			}
			return true;
		} else {
			// On failure the old cells stay cleared, and the collider comes back on so the piece
			// can be picked up again.
			transform.DOMove(initialPosition , 0.5f);
			transform.DOScale(new Vector3(0.75f , 0.75f ,1) , 0.5f);

			GetComponent<BoxCollider2D>().enabled = true;
			return false;
		}
	}



	void OnMouseDown(){
		touchStartTime = DateTime.Now;
		if (oneClick) {
			transform.Rotate(0 , 0 , 90);
		}
		Invoke ("resetClick" , 0.5f);
	
		initialPosition = transform.position;
		// A piece above y = 0 goes back to startPosition, four units above where it spawned.
		if (initialPosition.y > 0) {
			initialPosition = startPosition;
		}

		transform.DOScale (new Vector3(0.9f , 0.9f , 1) , 0.3f);
		uiController.instance.playBeep ();
		initialTouchP = Camera.main.ScreenToWorldPoint (Input.mousePosition);

	}

	void resetClick() {
		oneClick = false;
	}

	void OnMouseDrag() {

		Vector3 tempPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);


		DateTime time = DateTime.Now;
		TimeSpan diff = time - touchStartTime;
		Double secondPast = diff.TotalSeconds;
		// For the first 0.12 s the piece does not move, so a tap leaves it in place; after that it
		// sits 2.5 units above the pointer.
		if (secondPast > .12f) {

			tempPos.z = -1;
			tempPos.y += 2.5f;
			transform.position = tempPos;
		}
		
	}

	public void  OnMouseUp() {

		// Rotation
		DateTime time = DateTime.Now;
		TimeSpan diff = time - touchStartTime;
		Double secondPast = diff.TotalSeconds;
		if (secondPast <= .12f && rotationValid == true) {
			transform.DORotate (new Vector3(0 ,0 ,(int)(transform.rotation.eulerAngles.z + 90)) , 0.05f);
		}
		Vector3 tempPos = transform.position;
		// Rounding snaps to whole units, e.g. x = 3.6 becomes 4.
		tempPos.x = Mathf.RoundToInt (tempPos.x);
		tempPos.y = Mathf.RoundToInt (tempPos.y);
		tempPos.z = 0;
		if (isValidGridPos()) {
			// It is valid
 			// Snap it
			Spawner.Instance.ObjList.Remove(transform);
			transform.DOScale (new Vector3(1 ,1 ,1) , 0.3f);

			transform.position = tempPos;
			GetComponent<BoxCollider2D>().enabled = false;
			if (updateGrid ()) {
		
				uiController.instance.playPlacedSound();
			
				grid.checkFullRowsAndColumns();

				
				// An empty list means the last piece was just placed, so the spawner spawns the
				// next one.
				if (Spawner.Instance.ObjList.Count <= 0) {
					Spawner.Instance.spawnNextDelayCaller();
				} else {
					Spawner.Instance.isMovePossible();
				}
			}

			
		} else {
			// It is not valid
			// Move it to the initial position
			transform.DOMove(initialPosition , 0.5f);
			transform.DOScale(new Vector3(0.75f , 0.75f ,1) , 0.5f);

		}


	}
}
