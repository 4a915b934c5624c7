/*
 * Controls one player character: each frame Update reads keyboard and mouse input to move along X,
 * or also along Z when canMove4Directions is set, to jump with a physics force, to fire bullets
 * and to wrap around the screen edges, and it sends matching "Anim" values to both the player's
 * Animator and the main camera's Animator. Start has to run first, because it caches the Rigidbody
 * and the camera Animator and resets the global gravity. Trigger callbacks set the shared flags
 * canJump, BigAllowToJump, cantMoveLeft and cantMoveRight. They can also replace this object with
 * another prefab by instantiating it and destroying themselves. SwitchStatus passes control
 * between players through CanBePlayed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityStandardAssets.ImageEffects;

public class PlayerMove : MonoBehaviour {
	//variables
	public float MoveSpeed;
	/// <summary>
	/// Kept between frames: when the mouse raycast misses, the X position of the previous hit is
	/// used again for the steering decision.
	/// </summary>
	private float clickXPos;
	private float PlayerXPos;
	Rigidbody rb; //alter RigidBody
	public Animator animator; //Animator
	public GameObject deadPlayer; //death
	public AudioClip[] runningClipsNormal; //Audio Clips
	public AudioSource audioRun, audioJump, audioFeder; //Audio Sources
	Animator CamAnim; //Animator
	public GameObject sleeping, SuperPlayer, SuperFocus, superSphere, superSphere2; //player Status

	/// <summary>
	/// Gates all input handling in Update and everything in OnTriggerStay; while false the sleeping
	/// object is shown.
	/// </summary>
	public bool CanBePlayed = true; //war exclusive
	/// <summary>
	/// canJump is cleared by a jump and set again by landing triggers, and BigAllowToJump is a
	/// second gate set by "DontJump" zones. normalGravity chooses an upward or a downward jump
	/// force, and movingNormal records whether the last movement was along X, which OnTriggerStay
	/// uses to pick the axis it freezes. are3 switches SwitchStatus to its three-way rotation.
	/// </summary>
	public bool canJump = true, BigAllowToJump = true, normalGravity = true, movingNormal = true, are3; //bools
	/// <summary>
	/// Cycles 0, 1, 2 in SwitchStatus when are3 is set; only 0 makes this player controllable.
	/// </summary>
	public int ReihenfolgeBei3;
	public bool isSuperDude, isExtraGamemode, hasFocus;
	/// <summary>
	/// Blocks another jump until jumpBugFixer runs, 0.3 seconds after a jump.
	/// </summary>
	bool jumpAgain = true; //jump delay
	/// <summary>
	/// Viewport position of the last left click; a second click at the same position counts as a
	/// double click, with no time limit checked.
	/// </summary>
	Vector3 oldclick;

	//4 Directions
	public bool canMove4Directions;			//ja, er will nach w + s bewegt werden, kein goto link zur animation
	public GameObject DirectionGuy;
	public LayerMask mask;
	/// <summary>
	/// Like clickXPos, these keep their values from earlier frames when the masked raycast misses.
	/// </summary>
	float clickXDistance, clickZOffset;

	//level 18 portal
	public bool dontUsePortal;
	public GameObject portalEffect;

	//level 26 shooter
	public bool canShoot;
	public GameObject bulletToShoot;

	//level 27 side jumps
	public bool cantMoveLeft, cantMoveRight;

	/// <summary>
	/// Sets the Jump parameter back to 0 0.3 seconds after a jump set it to -1, so the jump
	/// animation plays once.
	/// </summary>
	IEnumerator waitAndChange() {
		yield return new WaitForSeconds (0.3f);
		animator.SetInteger ("Jump", 0);
	}

	/// <summary>
	/// 0.3 seconds after a jump, forces canJump false, which cancels any landing trigger that set
	/// it true while the player was still leaving the ground, and then allows the next jump.
	/// </summary>
	IEnumerator jumpBugFixer() {
		yield return new WaitForSeconds (0.3f);
		canJump = false;
		jumpAgain = true;
	}

	//when game starts
	void Start () {
		// Objects tagged "PlayerToKill" skip presetting the jump clip.
		if(this.gameObject.tag != "PlayerToKill"){
			audioJump.clip = runningClipsNormal[Random.Range (0, runningClipsNormal.Length)]; //Voreinstellung des Clips
		}

		// Runs for every spawned form as well, so each replacement player sets the fisheye again
		// to 0.8 on both axes.
		Camera.main.GetComponent<Fisheye>().enabled = true;
		//level with decreased screen
		Camera.main.GetComponent<Fisheye>().strengthX = 0.8f;
		Camera.main.GetComponent<Fisheye>().strengthY = 0.8f;

		CamAnim = Camera.main.GetComponent<Animator> ();

		// Physics.gravity applies to all bodies, so every player start sets it back to -9.81 on Y.
		Physics.gravity = new Vector3(0, -9.81F, 0);
		// rb must be set before the AddForce calls below and before the first Update.
		rb = GetComponent<Rigidbody> ();
		if(CanBePlayed == false){
			sleeping.SetActive(true);
		}
		// Super pickups replace the player with a new instance, so the Canvas status switch and
		// the initial hop of 720 run once per spawn, not once per level; the focus form takes them
		// in its own block below.
		if (isSuperDude == true && isExtraGamemode == false && hasFocus == false) {
			GameObject.FindGameObjectWithTag ("Canvas").GetComponent<CanvasScriptMine> ().SwitchplayerStatusCanChange();
			rb.AddForce(transform.up * 720);
			if(audioRun.isPlaying == false){
				audioRun.clip = runningClipsNormal[Random.Range (0, runningClipsNormal.Length)]; //Voreinstellung des Clips
				audioRun.Play();
			}
		}
		// The focus form also gets the status switch and the hop, and it sets the orthographic
		// camera size to 10; its screen wrap below uses ±14 instead of ±8.
		if (hasFocus == true) {
			GameObject.FindGameObjectWithTag ("Canvas").GetComponent<CanvasScriptMine> ().SwitchplayerStatusCanChange();
			rb.AddForce(transform.up * 720);
			if(audioRun.isPlaying == false){
				audioRun.clip = runningClipsNormal[Random.Range (0, runningClipsNormal.Length)]; //Voreinstellung des Clips
				audioRun.Play();
			}
			Camera.main.orthographicSize = 10;
		}
	}
	
	//update function, yay
	void Update () {
		// F2 loads the scene with the next build index.
		if (Input.GetKeyDown (KeyCode.F2)) {
			Application.LoadLevel(Application.loadedLevel + 1);
		}

		//superStuff
		if (isSuperDude == true) {
			// The sphere grows only while it is inactive, so activating it stops the growth.
			// Normal form: 0.5 × 1.5 = 0.75 units per second on each axis up to 15, so growing by
			// 15 takes 20 seconds. Focus form: 0.7 per second up to 25.
			if (hasFocus == false) {
				if (superSphere.transform.localScale.x < 15 && superSphere.activeInHierarchy != true) {
					
					superSphere.transform.localScale += new Vector3 (.5f, .5f, .5f) * 1.5f * Time.deltaTime;

					if (isExtraGamemode == true) {
						superSphere2.transform.localScale += new Vector3 (.5f, .5f, .5f) * 1.5f * Time.deltaTime;
					}
				}
			}
			if (hasFocus == true) {
				if (superSphere.transform.localScale.x < 25 && superSphere.activeInHierarchy != true) {
					
					superSphere.transform.localScale += new Vector3 (.5f, .5f, .5f) * 1.4f * Time.deltaTime;
					superSphere2.transform.localScale += new Vector3 (.5f, .5f, .5f) * 1.4f * Time.deltaTime;

				}
			}
		}

		// All input is skipped while the pointer is over a UI element, so clicks on buttons do not
		// steer or double-click the player.
		if (CanBePlayed == true && EventSystem.current.IsPointerOverGameObject () == false) {
			//Level 26, shoot
			//links
			if (canShoot == true && Input.GetKey("q")) {
				if(Input.GetKeyDown ("q")){
					GameObject theBullet = Instantiate (bulletToShoot, transform.position, transform.rotation) as GameObject;
					theBullet.GetComponent<ChangeTagAfter>().direction = 0;
					theBullet.GetComponent<ChangeTagAfter>().whoShotIt = this.gameObject;
				}
				gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 180, 0), 7 * Time.deltaTime);
			//rechts
			} else if (canShoot == true && Input.GetKey("e")) {
				if(Input.GetKeyDown ("e")){
					GameObject theBullet = Instantiate (bulletToShoot, transform.position, transform.rotation) as GameObject;
					theBullet.GetComponent<ChangeTagAfter>().direction = 1;
					theBullet.GetComponent<ChangeTagAfter>().whoShotIt = this.gameObject;
				}
				gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 0, 0), 7 * Time.deltaTime);
			}

			//Level 18, dont use warping
			if (hasFocus == false) {
				// Crossing x = -8 moves the player to +8, and crossing +8 moves it to -8. The
				// portal effect spawns at the position the player is leaving.
				if (transform.position.x < -8 && dontUsePortal == false) {
					Instantiate(portalEffect, transform.position, transform.rotation);
					transform.localPosition = new Vector3 (8, transform.position.y, transform.position.z);
				} else if (transform.position.x > 8 && dontUsePortal == false) {
					Instantiate(portalEffect, transform.position, transform.rotation);
					transform.localPosition = new Vector3 (-8, transform.position.y, transform.position.z);
				}
				// Caps the upward speed at 5.8 on every frame, which also limits how high the 780
				// jump force can carry the player.
				if (rb.velocity.y > 5.8f) {
					rb.velocity = new Vector3 (rb.velocity.x, 5.8f, rb.velocity.z);
				}
			} else {
				// The focus form wraps at ±14 with no effect, whatever dontUsePortal says.
				if (transform.position.x < -14) {
					transform.localPosition = new Vector3 (14, transform.position.y, transform.position.z);
				} else if (transform.position.x > 14) {
					transform.localPosition = new Vector3 (-14, transform.position.y, transform.position.z);
				}
				if (rb.velocity.y > 5.8f) {
					rb.velocity = new Vector3 (rb.velocity.x, 5.8f, rb.velocity.z);
				}
			}

			//jump
			if (Input.GetMouseButtonDown (1) || Input.GetKeyDown (KeyCode.Space) || Input.GetKeyDown("w") && canMove4Directions == false) {
				if (canJump == true && BigAllowToJump == true && jumpAgain == true) {
					animator.SetInteger ("Jump", -1);
					StartCoroutine (waitAndChange ());

					// A force of 780 pushes the player up; when normalGravity is false, -380
					// pushes the player down.
					if (normalGravity == true) {
						rb.AddForce (transform.up * 780); //jump up
					} else {
						rb.AddForce (transform.up * -380); //jump down
					}

					// canJump stays false until a landing trigger sets it, and jumpAgain stays
					// false until jumpBugFixer runs.
					canJump = false;
					jumpAgain = false;
					audioJump.pitch = Random.Range (0.9f,1.1f); //variiert den pitch von dem abspielenden Geräusch
					audioJump.clip = runningClipsNormal[Random.Range (0, runningClipsNormal.Length)]; //Voreinstellung des Clips
					audioJump.Play();
					StartCoroutine (jumpBugFixer ());
				}
			}

			//Klick, um SuperPower zu aktivieren
			if (Input.GetMouseButtonDown (0)) {
				Vector3 dieser = Camera.main.ScreenToViewportPoint(Input.mousePosition);
				if(oldclick == dieser){ //doppelt geklickt
					if(superSphere != null){
						superSphere.SetActive(true); //superpower
						// Clearing CanBePlayed stops all further input handling for this player
						// once the sphere is active.
						CanBePlayed = false;

						if (isExtraGamemode == true) {
							superSphere2.SetActive(false); //superpower
						}
					}
				}
				oldclick = dieser;
			} //doppelklick aktiviert kräfte


			//bewegung
			if (Input.GetKey ("d") && !Input.GetKey ("a") && !cantMoveRight) {
				//nach rechts bewegen, w+d ODER d
				transform.position += Vector3.right * Time.deltaTime * MoveSpeed;
				// Keyboard branches are tried in the order d, a, w, s. Holding both keys of a pair
				// cancels that pair. Mouse steering is tried only when no key branch applies.
				animator.SetInteger ("Anim", 1);
				gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 0, 0), 7 * Time.deltaTime);
				movingNormal = true;
				// The camera Animator gets the same running value, so the camera animates together
				// with the player.
				CamAnim.SetInteger ("Anim", 1);

				// The run sound starts only while grounded (canJump) and not already playing, each
				// time with a newly picked random clip.
				if(audioRun.isPlaying == false && canJump == true){
					audioRun.clip = runningClipsNormal[Random.Range (0, runningClipsNormal.Length)]; //Voreinstellung des Clips
					audioRun.Play();
				}
			} else if (Input.GetKey ("a") && !Input.GetKey ("d") && !cantMoveLeft) {
				//nach links bewegen, w+a ODER a 
				transform.position += Vector3.left * Time.deltaTime * MoveSpeed;
				animator.SetInteger ("Anim", 1);
				gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 180, 0), 7 * Time.deltaTime);
				movingNormal = true;
				CamAnim.SetInteger ("Anim", 1);

				if(audioRun.isPlaying == false && canJump == true){
					audioRun.clip = runningClipsNormal[Random.Range (0, runningClipsNormal.Length)]; //Voreinstellung des Clips
					audioRun.Play();
				}
			} else if (canMove4Directions == true && Input.GetKey ("w") && !Input.GetKey ("s")) {
				//nach oben bewegen, w
				transform.position += Vector3.forward * Time.deltaTime * MoveSpeed;
				animator.SetInteger ("Anim", 1);
				// Turning toward w uses a rate of 15, twice the 7 used by the other turns.
				gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, -90, 0), 15 * Time.deltaTime);
				movingNormal = false;
				CamAnim.SetInteger ("Anim", 1);

				if(audioRun.isPlaying == false && canJump == true){
					audioRun.clip = runningClipsNormal[Random.Range (0, runningClipsNormal.Length)]; //Voreinstellung des Clips
					audioRun.Play();
				}
			} else if (canMove4Directions == true && Input.GetKey ("s") && !Input.GetKey ("w")) {
				//nach unten bewegen, s
				transform.position += Vector3.back * Time.deltaTime * MoveSpeed;
				animator.SetInteger ("Anim", 1);
				gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 90, 0), 7 * Time.deltaTime);
				movingNormal = false;
				CamAnim.SetInteger ("Anim", 1);

				if(audioRun.isPlaying == false && canJump == true){
					audioRun.clip = runningClipsNormal[Random.Range (0, runningClipsNormal.Length)]; //Voreinstellung des Clips
					audioRun.Play();
				}
			} else {
				if (Input.GetMouseButton (0) && canMove4Directions == true) { //Input anhalten - hoch/runter
					// Four-direction steering: the ray is limited to 100 units and to the layers
					// in mask.
					Ray sendingRay = Camera.main.ScreenPointToRay (Input.mousePosition);
					RaycastHit raycasted;
					if (Physics.Raycast (sendingRay, out raycasted, 100, mask)) {
						PlayerXPos = gameObject.transform.position.x;
						clickXPos = raycasted.point.x;

						// Movement toward or away from the camera happens only when the click is
						// within 0.2 of the player on X. Otherwise the player steers along X with
						// a 0.2 dead zone, and inside both dead zones it stands still with Anim 2.
						clickXDistance = PlayerXPos - clickXPos;
						if(clickXDistance < 0){
							clickXDistance = -1 * clickXDistance;
						}

						// Example: player z 0 and hit z 3 give an offset of -3, which is below
						// -0.2, so the player moves forward.
						clickZOffset = gameObject.transform.position.z - raycasted.point.z; //2 negativ -4
					}

					//hoch
					if(clickXDistance < 0.2f && clickZOffset < -0.2f){
						//nach oben bewegen, w
						transform.position += Vector3.forward * Time.deltaTime * MoveSpeed;
						animator.SetInteger ("Anim", 1);
						gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, -90, 0), 7 * Time.deltaTime);
						movingNormal = false;
						CamAnim.SetInteger ("Anim", 1);

						if(audioRun.isPlaying == false && canJump == true){
							audioRun.clip = runningClipsNormal[Random.Range (0, runningClipsNormal.Length)]; //Voreinstellung des Clips
							audioRun.Play();
						}
					//runter
					} else if(clickXDistance < 0.2f && clickZOffset > 0.2f){
						//nach unten bewegen, s
						transform.position += Vector3.back * Time.deltaTime * MoveSpeed;
						animator.SetInteger ("Anim", 1);
						gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 90, 0), 7 * Time.deltaTime);
						movingNormal = false;
						CamAnim.SetInteger ("Anim", 1);

						if(audioRun.isPlaying == false && canJump == true){
							audioRun.clip = runningClipsNormal[Random.Range (0, runningClipsNormal.Length)]; //Voreinstellung des Clips
							audioRun.Play();
						}
					} else if (clickXPos - 0.2 > PlayerXPos && !cantMoveRight) {
						transform.position += Vector3.right * Time.deltaTime * MoveSpeed;
						animator.SetInteger ("Anim", 1);
						gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 0, 0), 7 * Time.deltaTime);
						movingNormal = true;
						CamAnim.SetInteger ("Anim", 1);

						if(audioRun.isPlaying == false && canJump == true){
							audioRun.clip = runningClipsNormal[Random.Range (0, runningClipsNormal.Length)]; //Voreinstellung des Clips
							audioRun.Play();
						}
					} else if (clickXPos + 0.2 < PlayerXPos && !cantMoveLeft) {
						transform.position += Vector3.left * Time.deltaTime * MoveSpeed;
						animator.SetInteger ("Anim", 1);
						gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 180, 0), 7 * Time.deltaTime);
						movingNormal = true;
						CamAnim.SetInteger ("Anim", 1);

						if(audioRun.isPlaying == false && canJump == true){
							audioRun.clip = runningClipsNormal[Random.Range (0, runningClipsNormal.Length)]; //Voreinstellung des Clips
							audioRun.Play();
						}
					} else {
						// The player gets Anim 2 while the camera gets 0.
						animator.SetInteger ("Anim", 2);
						gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 90, 0), 7 * Time.deltaTime);
						movingNormal = false;
						CamAnim.SetInteger ("Anim", 0);
					}
				} else if (Input.GetMouseButton (0) && canMove4Directions == false) { //Input anhalten - links/rechts
					Ray sendingRay = Camera.main.ScreenPointToRay (Input.mousePosition);
					RaycastHit raycasted;
					// Two-direction steering casts the ray against all layers.
					if (Physics.Raycast (sendingRay, out raycasted, 100)) {
						clickXPos = raycasted.point.x; //rcxp
						PlayerXPos = gameObject.transform.position.x; //player
					}
					// The dead zone is 0.7. Example: player x 1 and click x 1.5 match neither
					// branch, so the player stops.
					if (clickXPos - 0.7 > PlayerXPos && !cantMoveRight) {
						//nach rechts bewegen
						transform.position += Vector3.right * Time.deltaTime * MoveSpeed;
						animator.SetInteger ("Anim", 1);
						gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 0, 0), 7 * Time.deltaTime);
						movingNormal = true;
						CamAnim.SetInteger ("Anim", 1);

						if(audioRun.isPlaying == false && canJump == true){
							audioRun.clip = runningClipsNormal[Random.Range (0, runningClipsNormal.Length)]; //Voreinstellung des Clips
							audioRun.Play();
						}
					} else if (clickXPos + 0.7 < PlayerXPos && !cantMoveLeft) {
						//nach links bewegen
						transform.position += Vector3.left * Time.deltaTime * MoveSpeed;
						animator.SetInteger ("Anim", 1);
						gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 180, 0), 7 * Time.deltaTime);
						movingNormal = true;
						CamAnim.SetInteger ("Anim", 1);

						if(audioRun.isPlaying == false && canJump == true){
							audioRun.clip = runningClipsNormal[Random.Range (0, runningClipsNormal.Length)]; //Voreinstellung des Clips
							audioRun.Play();
						}
					} else {
						// Anim 2 is used only when the body moves faster than 0.1 in both positive
						// Z and positive X; otherwise the player idles.
						if (GetComponent<Rigidbody> ().velocity.z > 0.1f && GetComponent<Rigidbody> ().velocity.x > 0.1f) {
							animator.SetInteger ("Anim", 2);
							gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 90, 0), 7 * Time.deltaTime);
							movingNormal = false;
							CamAnim.SetInteger ("Anim", 0);
						} else {
							animator.SetInteger ("Anim", 0);
							gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 90, 0), 7 * Time.deltaTime);
							movingNormal = false;
							CamAnim.SetInteger ("Anim", 0);
						}
					}
				} else if(Input.GetKeyDown ("w") || Input.GetKeyDown ("s") || Input.GetKeyDown ("a") || Input.GetKeyDown ("d")){
					// Reached on the frame a key goes down but no movement branch takes it, for
					// example a and d together, or w or s without four-direction mode. The next
					// frame falls to the idle branch.
					animator.SetInteger ("Anim", 2);
					gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 90, 0), 7 * Time.deltaTime);
					movingNormal = false;
					CamAnim.SetInteger ("Anim", 2);
				}else{
					animator.SetInteger ("Anim", 0);
					gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 90, 0), 7 * Time.deltaTime);
					movingNormal = false;
					CamAnim.SetInteger ("Anim", 0);
				}
			}
		} else {
			// A player that cannot be played goes back to idle facing 0°, unless q or e is held.
			if(!Input.GetKey("q") && !Input.GetKey("e")){
				animator.SetInteger ("Anim", 0);
				gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 0, 0), 7 * Time.deltaTime);
				movingNormal = true;
			}
		}
	}

	//when player uses superpower
	public void SuperPower(){
		// Unlike the double click, this leaves CanBePlayed unchanged.
		superSphere.SetActive(true); //superpower
	}

	//War Exclusiv - when player turns to different character
	public void SwitchStatus(){
		// Two-player mode: each call flips between playable and sleeping.
		if (are3 == false) {
			if (CanBePlayed == true) {
				animator.SetInteger ("Anim", 0);
				gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 90, 0), 7 * Time.deltaTime);
				movingNormal = true;
				sleeping.SetActive (true);
				CanBePlayed = false;
			} else {
				animator.SetInteger ("Anim", 0);
				gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 90, 0), 7 * Time.deltaTime);
				movingNormal = true;
				sleeping.SetActive (false);
				CanBePlayed = true;
			}
		} else {
			// Example: 2 becomes 3 and wraps to 0, so this player becomes playable; 0 or 1 becomes
			// 1 or 2, so it sleeps.
			ReihenfolgeBei3 += 1;
			if(ReihenfolgeBei3 > 2){
				ReihenfolgeBei3 = 0;
			}

			if (ReihenfolgeBei3 == 0) {
				animator.SetInteger ("Anim", 0);
				gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 90, 0), 7 * Time.deltaTime);
				movingNormal = true;
				sleeping.SetActive (false);
				CanBePlayed = true;
			} else {
				animator.SetInteger ("Anim", 0);
				gameObject.transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 90, 0), 7 * Time.deltaTime);
				movingNormal = true;
				sleeping.SetActive (true);
				CanBePlayed = false;
			}
		}
	}

	/// <summary>
	/// Runs on every physics step while the player overlaps a trigger. Any trigger other than
	/// "DontJump2" enables jumping and clears both side locks.
	/// </summary>
	void OnTriggerStay(Collider other){
		if (CanBePlayed == true) {
			if (other.tag == "DontJump2") { //Level 27, no jumps
				canJump = false;
				// A collider named "RIGHT" blocks moving left and one named "LEFT" blocks moving
				// right; any other name clears both locks.
				if (other.name == "RIGHT") {
					cantMoveLeft = true;
				} else if (other.name == "LEFT") {
					cantMoveRight = true;
				} else {
					cantMoveLeft = cantMoveRight = false;
				}

				if(CamAnim.GetInteger ("Anim") == 1){
					canJump = false;
				}
			} else {
				cantMoveLeft = cantMoveRight = false;
				canJump = true;
			}

			// In four-direction mode, bodies being pushed are locked to the axis the player last
			// moved along.
			if (other.gameObject.tag == "Brocken" || other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerToKill" || other.gameObject.tag == "UpPicker") {
				if (canMove4Directions == true && other.gameObject.GetComponent<Rigidbody>()) {
					if(other.gameObject.tag == "UpPicker"){
						if (movingNormal == true) { //set Constraints
							other.gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionZ;
						} else {
							other.gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX;
						}
					}

					// The constraints are replaced, not combined. After moving along X, Z position
					// and rotation are frozen; after moving along Z, X position and rotation are
					// frozen.
					if (movingNormal == true) { //set Constraints
						other.gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
					} else {
						other.gameObject.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX;
					}
				}
			}
		}
	}

	void OnTriggerEnter(Collider other){
		// Every enter trigger is ignored while the super sphere is active.
		if(superSphere == null || superSphere.activeInHierarchy != true){
			if(other.gameObject.tag == "Feder" && audioFeder.isPlaying == false){
				audioFeder.pitch = Random.Range (0.9f,1.2f); //variiert den pitch von dem abspielenden Geräusch
				audioFeder.Play();
			}

			// The pickup and this player are both destroyed, and the four-direction prefab starts
			// with its own fresh state.
			if(other.gameObject.tag == "4Directions" && canMove4Directions == false){
				Destroy(other.gameObject);
				Instantiate (DirectionGuy, gameObject.transform.position, gameObject.transform.rotation);
				Destroy(this.gameObject);
			}
			if(other.gameObject.tag == "SuperPlayer"){
				// Super pickups work only for the player that is currently controlled.
				if(CanBePlayed == true){
					Destroy(other.gameObject);
					Instantiate (SuperPlayer, gameObject.transform.position, gameObject.transform.rotation);
					Destroy(this.gameObject);
				}
			}
			if(other.gameObject.tag == "SuperFocus"){
				if(CanBePlayed == true){
					Destroy(other.gameObject);
					Instantiate (SuperFocus, gameObject.transform.position, gameObject.transform.rotation);
					Destroy(this.gameObject);
				}
			}
			if (other.gameObject.tag == "DontJump") { //Level 25, disable jump
				BigAllowToJump = false;
			}
			// Spikes replace the player with the deadPlayer prefab.
			if (other.gameObject.tag == "Spikes") { //dies
				Instantiate (deadPlayer, transform.position, transform.rotation);
				Destroy(this.gameObject);
			}
			// Touching any of these tags while airborne makes jumping possible again and plays a
			// landing sound once, on that change only.
			if (other.gameObject.tag == "Button" || other.gameObject.tag == "Ground" || other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerToKill" || other.gameObject.tag == "Feder" || other.gameObject.tag == "UpPicker") {
				if (canJump == false) {
					canJump = true;
					audioJump.pitch = Random.Range (0.9f,1.1f); //variiert den pitch von dem abspielenden Geräusch
					audioJump.clip = runningClipsNormal[Random.Range (0, runningClipsNormal.Length)]; //Voreinstellung des Clips
					audioJump.Play();
				}
			}
			if (other.gameObject.tag == "Finish") { //Level done
				// Finishing loads the next level, as F2 does.
				Application.LoadLevel(Application.loadedLevel + 1);
			}
		}
	}

	/// <summary>
	/// Exit handling is not gated by CanBePlayed or by the super sphere.
	/// </summary>
	void OnTriggerExit(Collider other){
		if (other.gameObject.tag == "DontJump") { //Level 25, enable jump again
			BigAllowToJump = true;
		}

		// Leaving a "DontJump2" zone makes jumping possible again, since OnTriggerStay kept it off
		// while the player was inside.
		if (other.gameObject.tag == "DontJump2") { //Level 27, no jumps
			canJump = true;
		}

		if(other.gameObject.tag == "Feder" && audioFeder.isPlaying == false){
			audioFeder.pitch = Random.Range (0.9f,1.2f); //variiert den pitch von dem abspielenden Geräusch
			audioFeder.Play();
		}
	}
}
