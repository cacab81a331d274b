/*
 * Builds a chain of wall pieces by ticking flags in the inspector. Each ticked flag spawns a
 * straight piece or a corner at nextPieceLocation, parents it to this object, and moves
 * nextPieceLocation to the new piece's first child. Each prefab therefore needs a first child that
 * marks where the next piece attaches. Each flag is cleared after one spawn, so one tick makes
 * exactly one piece.
 */
using UnityEngine;

/// <summary>
/// Running in edit mode lets the create flags take effect in the editor without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class WallCreator : MonoBehaviour {

	public GameObject WallPiece;
	public GameObject CornerClockWise;
	public GameObject CornerCounterClockWise;
	public bool createWall;
	public bool createClockWiseCorner;
	public bool createCounterClockWiseCorner;
	public int angle;
	public bool applyRotation;
	public Transform nextPieceLocation;

	// Use this for initialization
	void Start () {
		                                          
	}
	
	// Update is called once per frame
	void Update () {
		// When the attach point is lost, building resumes from the last child's attach point, or
		// an empty wall is seeded with a counter-clockwise corner.
		if (nextPieceLocation == null || transform.gameObject.GetComponentsInChildren<Transform>().Length < 1) {
			if(transform.childCount > 0){
			nextPieceLocation = transform.GetChild(transform.childCount-1).GetChild(0);
			}
			else if(CornerCounterClockWise != null){
				angle = 0;
				GameObject corner = Instantiate (CornerCounterClockWise, transform.position , transform.rotation);
				corner.transform.SetParent(transform);
				nextPieceLocation = corner.transform.GetChild(0);
			}
		}
		if (createWall) {
			createWall=false;
			GameObject piece = Instantiate (WallPiece, nextPieceLocation.position, nextPieceLocation.rotation);
			piece.transform.SetParent(transform);
			nextPieceLocation = piece.transform.GetChild(0);
		}
		if (createClockWiseCorner) {
			createClockWiseCorner=false;
			GameObject CWCorner = Instantiate (CornerClockWise, nextPieceLocation.position, nextPieceLocation.rotation);
			// angle grows by 90 for each corner of either kind and is reset to 0 only when
			// seeding, so three corners after a seed give 270.
			angle+=90;
			CWCorner.transform.SetParent(transform);
			nextPieceLocation = CWCorner.transform.GetChild(0);
		}
		if (createCounterClockWiseCorner) {
			createCounterClockWiseCorner=false;
			GameObject WCorner = Instantiate (CornerCounterClockWise, nextPieceLocation.position, nextPieceLocation.rotation);
			angle+=90;
			WCorner.transform.SetParent(transform);
			nextPieceLocation = WCorner.transform.GetChild(0);
		}



	}
}
