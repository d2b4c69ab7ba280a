/*
 * Drags ship pieces onto a grid board. One instance with controllerMode set acts as the
 * controller: it stores the board, its collider, block length and a button component in statics,
 * and advances the shared S_Clock each frame. Every other instance is a ship that follows the
 * mouse while held. Each second frame it asks Self00_BoardInitial to preview the placement, and on
 * release it places itself, returns or is deleted. The static G_IsDraging allows one drag at a
 * time, and G_IsUsing remembers the last pressed ship for rotate_use and delete_use.
 */
using UnityEngine;

public class Con00_DragShape : MonoBehaviour {

	public bool controllerMode;
	/// <summary>
	/// These statics are written only by the controller instance, so it must have run Start before
	/// any ship uses them.
	/// </summary>
	private static Self00_BoardInitial S_S0Bi;
	/// <summary>
	/// G_IsDraging is null when nothing is held. G_IsUsing keeps the last pressed ship even after
	/// release.
	/// </summary>
	private static GameObject G_IsDraging,G_IsUsing;
	private static BoxCollider2D S_BoardCollider;
	private static float S_BlockLength;
	private static UI00_Ship_Button S_U0SB = null;
	private PolygonCollider2D collider;
	private RectTransform shipRect;
	/// <summary>
	/// catchOff is the gap between the mouse and the ship's centre. mouseTVec and basicTVec keep
	/// the last accepted position, which put_it_back restores.
	/// </summary>
	private Vector2 catchOff, basicVec, basicTVec = Vector2.zero, mouseTVec = Vector2.zero, originVec, referLLVec;
	/// <summary>
	/// face ranges over 1 to 4. rotate_ship steps it by 2, so starting from 1 it alternates between
	/// 1 and 3.
	/// </summary>
	private int face = 1, xSize, ySize;
	private bool placed;
	private static int S_Clock;

	void Start () {
		if (!controllerMode) {
			shipRect = GetComponent<RectTransform> ();
			foreach (Transform t in transform) {
				if (t.tag == "Body"){
					collider = t.GetComponent<PolygonCollider2D>();
				}
			}
			// originVec is the starting position that an unplaced ship returns to.
			originVec = shipRect.anchoredPosition;
			xSize = GetComponent<Con01_Ship> ().get_xsize ();
			ySize = GetComponent<Con01_Ship> ().get_ysize ();
			set_catch ();
		}else{
			S_U0SB = GameObject.Find("DragController").GetComponent<UI00_Ship_Button>();
			S_BoardCollider = GameObject.Find ("BoardPanel").GetComponent<BoxCollider2D> ();
			S_S0Bi = GameObject.Find ("BoardPanel").GetComponent<Self00_BoardInitial> ();
			S_BlockLength = S_S0Bi.get_blockLength ();
		}
	}

	void Update () {
		if (!controllerMode) {
			if (collider.OverlapPoint (Input.mousePosition)) {
				// A ship can be grabbed only when no other ship is held.
				if (G_IsDraging == null || G_IsDraging == gameObject) {
					if (Input.GetKeyDown (KeyCode.Mouse0)) {
						if (placed) {
							// A placed ship asks the board to release its cells before it is
							// moved.
							S_S0Bi.reset_request (gameObject); 
						}
						G_IsDraging = gameObject;
						G_IsUsing = gameObject;
					} 
				}
				if (G_IsDraging == gameObject) {
					// The preview runs only on even S_Clock values, which halves the board
					// queries.
					if (Input.GetMouseButton (0) && S_Clock % 2 == 0) {
						if (S_BoardCollider.OverlapPoint (Input.mousePosition)) {
							S_S0Bi.place_able (basicVec, face, xSize, ySize); 
						} else {
							S_S0Bi.color_reset ();
						}
					}
				}
			}
			// drop
			if (Input.GetKeyUp (KeyCode.Mouse0)) {
				if (G_IsDraging == gameObject) {
					G_IsDraging = null;
					if (S_BoardCollider.OverlapPoint (Input.mousePosition)) {
						// Mouse pixels divided by ScaleOff give canvas units; subtracting catchOff
						// gives the ship's centre.
						shipRect.anchoredPosition = new Vector2 (Input.mousePosition.x / Self08_GameInformation.ScaleOff - catchOff.x,
						                                         Input.mousePosition.y / Self08_GameInformation.ScaleOff - catchOff.y);
						if (S_S0Bi.place_request (Input.mousePosition / Self08_GameInformation.ScaleOff, catchOff, face, xSize, ySize, gameObject)) {
							// Only the first successful placement calls placed_reset and assigns
							// the negated supply to Cost.
							if (!placed) {
								S_U0SB.placed_reset (GetComponent<Con01_Ship> ().get_SUP ()); 
								placed = true;
								UI04_Cost_Count.Cost = -GetComponent<Con01_Ship> ().get_SUP ();
							}
							// Saves the accepted spot for later restores.
							mouseTVec = shipRect.anchoredPosition; 
							basicTVec = basicVec;
							set_vec ();
						} else {
							put_it_back (); 
						}
					} else {
						// A placed ship dropped off the board destroys G_IsUsing, which is this
						// ship because pressing set it, and assigns its supply back to Cost.
						if (placed) {
							delete_use(); 
							S_S0Bi.color_reset (); 
							UI04_Cost_Count.Cost = GetComponent<Con01_Ship> ().get_SUP ();
							GameObject.Find ("TagInfo").GetComponent<Common09_buttonPuter> ().reset (gameObject); 
						} else {
							put_it_back ();
						} 
					} 
				}
			}

			if (G_IsDraging == gameObject) {
				// While held, the ship follows the mouse and basicVec is recomputed every frame.
				shipRect.anchoredPosition = new Vector2 (Input.mousePosition.x / Self08_GameInformation.ScaleOff - catchOff.x,
				                                         Input.mousePosition.y / Self08_GameInformation.ScaleOff - catchOff.y);
				set_ref ();
			}
		}else{
			// Wraps at 100000 to keep the counter bounded; parity is all that is used.
			if ((++S_Clock) > 100000) {
				S_Clock = 0;
			}
		}
	}

	// for auto locationn
	public bool auto_place(int x , int y){
		// The board picks the cells; on success this does the same bookkeeping as a manual drop.
		if (S_S0Bi.auto_Place (x,y,gameObject)) {
			// using the place
			placed = true;
			shipRect = GetComponent<RectTransform> ();
			set_ref ();
			mouseTVec = shipRect.anchoredPosition; 
			basicTVec = basicVec;
			set_vec ();
			return true;
		}
		return false;
	}

	public int get_Face(){
		return face;
	}

	private void put_it_back(){
		if (!placed) {
						shipRect.anchoredPosition = originVec;
		} else {
			// Has the board re-occupy the saved cells, then moves the ship back to mouseTVec.
			S_S0Bi.replace_request (basicTVec,face,xSize,ySize,gameObject);
			shipRect.anchoredPosition = mouseTVec;
			set_vec ();
		}
	}

	private void rotate_ship(){
		// Adds 2 and wraps 5 to 1, then turns the rectangle by 180 degrees.
		face += 2;
		if (face == 5) {
						face = 1;
				}
		set_catch ();
		shipRect.RotateAround (shipRect.position, Vector3.forward, -180f);
		mouseTVec = shipRect.anchoredPosition;
		set_vec ();
	}

	/// <summary>
	/// Finds the centre of the lower-left block for a ship centred at midPos, swapping width and
	/// height on even faces. Example: midPos (100,100), rect 90x30, block 30, odd face gives corner
	/// (55,85) and result (70,100).
	/// </summary>
	public Vector2 get_ref(Vector2 midPos){
		Vector2 referLLV,basicV = Vector2.zero;
		if (face % 2 == 1) {
			referLLV = new Vector2(midPos.x-(shipRect.rect.width/2), midPos.y-(shipRect.rect.height/2));
			basicV = new Vector2(referLLV.x+S_BlockLength/2,referLLV.y+S_BlockLength/2);
		} else if (face % 2 == 0) {
			referLLV = new Vector2(midPos.x-(shipRect.rect.height/2), midPos.y-(shipRect.rect.width/2));
			basicV = new Vector2 (referLLV.x + S_BlockLength / 2, referLLV.y + S_BlockLength / 2);
		} else {
			Debug.Log ("Error : set_ref() in "+gameObject);
		}
		return basicV;
	}

	/// <summary>
	/// Same calculation as get_ref, using the current anchoredPosition and storing the results in
	/// referLLVec and basicVec.
	/// </summary>
	private void set_ref(){
		if (face % 2 == 1) {
				referLLVec = new Vector2 (shipRect.anchoredPosition.x - (shipRect.rect.width / 2), shipRect.anchoredPosition.y - (shipRect.rect.height / 2));
				basicVec = new Vector2 (referLLVec.x + S_BlockLength / 2, referLLVec.y + S_BlockLength / 2);
		} else if (face % 2 == 0) {
				referLLVec = new Vector2 (shipRect.anchoredPosition.x - (shipRect.rect.height / 2), shipRect.anchoredPosition.y - (shipRect.rect.width / 2));
				basicVec = new Vector2 (referLLVec.x + S_BlockLength / 2, referLLVec.y + S_BlockLength / 2);
		} else {
			Debug.Log ("Error : set_ref() in "+gameObject);
		}
	}

	/// <summary>
	/// Refreshes basicVec and catchOff for the current position and face.
	/// </summary>
	private void set_vec(){
		Vector2 refer = new Vector2 (0, 0);
		set_ref ();
		set_catch ();
		if (face == 1) {
						refer.x = (shipRect.rect.width / 2);
						refer.y = shipRect.rect.width / 2;
				} else if (face == 2) {
						refer.x = shipRect.rect.width / 2;
						refer.y = -shipRect.rect.width / 2;
				} else if (face == 3) {
						refer.x = -shipRect.rect.width / 2;
						refer.y = -shipRect.rect.width / 2;
				} else if (face == 4) {
						refer.x = -shipRect.rect.width / 2;
						refer.y = shipRect.rect.width / 2;
				} else {
						Debug.Log ("Error : set_vec() in "+gameObject);
				}
	}
	private void set_catch(){
		float x,y;
		// An odd size needs no offset, and an even size shifts by half a block; the face then
		// rotates the offset. Example: size 2x3 with block 40 gives (-20,0) on face 1 and (20,0)
		// on face 3.
		x = (gameObject.GetComponent<Con01_Ship>().get_xsize()%2==1)? 0f:-0.5f;
		y = (gameObject.GetComponent<Con01_Ship>().get_ysize()%2==1)? 0f:-0.5f;
		if (face == 1) {
						catchOff.x = x*S_BlockLength;
						catchOff.y = y*S_BlockLength;
				} else if (face == 2) {
						catchOff.x = y*S_BlockLength;
						catchOff.y = -x*S_BlockLength;
				} else if (face == 3) {
						catchOff.x = -x*S_BlockLength;
						catchOff.y = -y*S_BlockLength;
				} else if (face == 4) {
						catchOff.x = -y*S_BlockLength;
						catchOff.y = x*S_BlockLength;
				} else {
			Debug.Log ("Error : set_catch() in "+gameObject);
		}
	}

	private void delete_use(){
		// Destroys the last pressed ship, which need not be this instance.
		Destroy (G_IsUsing);
	}

	public void rotate_use(){
		// Works from any instance and rotates the last pressed ship, if there is one.
		if (G_IsUsing != null) {
			G_IsUsing.GetComponent<Con00_DragShape>().rotate_ship();
		}
	}
}
