/*
 * Drives the world-space enemy UI: health gauge and text, name label, fill timer and a weak-point
 * button. ChangeTarget sets a transform that FixedUpdate follows each physics step by slerping the
 * enemyHealth object toward it. ShowWeakPoint shows the button and places it 1.5 units from the
 * weak point toward the main camera. Update then keeps easing it there and facing it along the
 * camera's view. AttackWeakPoint hides the button, clears the target and hands the button's
 * transform to PlayerSkill.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGame3DUI : MonoBehaviour {

	public Image enemyHealthGuague = null;
	public Text enemyHealthText = null;
	public GameObject enemyHealth = null;
	public Text enemyNameText = null;
	public GameObject enemyWeakPointButton = null;
	public Image enemyHealthTimmer = null;
	Transform enemyHealthTargetTransform = null;
	Transform enemyHealthCurrTransform = null;
	public float enemyHealthMoveSpeed = 2.0f;

	/// <summary>
	/// Set by ShowWeakPoint and cleared by AttackWeakPoint; GetTargetPos reads it, so it must be
	/// non-null whenever that is called.
	/// </summary>
	Transform enemyWeakPointTargetTransform = null;

	PlayerSkill playerSkill = null;

	// Use this for initialization
	void Start () {
		playerSkill = GameObject.FindObjectOfType<PlayerSkill> ();
		enemyHealthCurrTransform = enemyHealth.GetComponent<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
		UpdateEnemyWeakPoint ();
	}

	/// <summary>
	/// Set the enemy health to UI.
	/// </summary>
	/// <param name="curr">Current.</param>
	/// <param name="max">Max.</param>
	public void SetEnemyHealth(uint curr, uint max){
		if (enemyHealthText) {
			// Zero health blanks the text, but the gauge below is still filled to curr/max.
			if (curr <= 0) {
				enemyHealthText.text = string.Empty;
			}else{
				enemyHealthText.text = HelperUtil.GetNumberString(curr) + "/" + HelperUtil.GetNumberString(max);
			}
		}
		if (enemyHealthGuague) {
			// The float casts avoid integer division, so 50 of 200 gives 0.25; with max 0 the
			// result is NaN or infinity instead of an exception.
			enemyHealthGuague.fillAmount = (float)curr / (float)max;
		}
	}

	/// <summary>
	/// Set the enemy name to UI.
	/// </summary>
	/// <param name="name">Name.</param>
	public void SetEnemyName(string name){
		if (enemyNameText) {
			enemyNameText.text = name;
		}
	}

	public void SetEnemyHrealthTimmer(float curr, float max){
		if (enemyHealthTimmer) {
			enemyHealthTimmer.fillAmount = curr / max;
		}
		if (enemyHealthTimmer) {
			// Hidden once curr drops to zero or below, shown again when it is positive; enabled is
			// only written when it would change.
			if (curr <= 0.0f) {
				if(enemyHealthTimmer.enabled == true){
					enemyHealthTimmer.enabled = false;
				}
			}else{
				if(enemyHealthTimmer.enabled == false){
					enemyHealthTimmer.enabled = true;
				}
			}
		}
	}

	public void ChangeTarget(GameObject obj){
		if (obj == null) {
			return;
		}
		enemyHealthTargetTransform = obj.GetComponent<Transform> ();
	}

	public void FixedUpdate(){
		if (enemyHealthCurrTransform != null && enemyHealthTargetTransform != null) {
			// t = fixedDeltaTime * speed covers a fraction of the remaining gap, e.g. 0.02 * 2 =
			// 0.04 per step, so the object eases in rather than snapping.
			enemyHealthCurrTransform.position = Vector3.Slerp (enemyHealthCurrTransform.position
				, enemyHealthTargetTransform.position, Time.fixedDeltaTime * enemyHealthMoveSpeed);
		}
	}

	public void ShowWeakPoint( Transform tran){
		if (tran) {
			enemyWeakPointButton.SetActive (true);
			enemyWeakPointTargetTransform = tran;
			Transform showTran = enemyWeakPointButton.GetComponent<Transform> ();
			showTran.position = GetTargetPos ();
		} else {
			enemyWeakPointButton.SetActive (false);
		}
	}

	public void AttackWeakPoint(){
		enemyWeakPointButton.SetActive (false);
		enemyWeakPointTargetTransform = null;
		Transform trans = enemyWeakPointButton.GetComponent<Transform> ();
		// The character is spawned again by the shop, so the one found at start may be gone.
		if (playerSkill == null) {
			playerSkill = GameObject.FindObjectOfType<PlayerSkill> ();
		}
		// The button's transform is passed, so the attack uses the position where the button was
		// drawn.
		playerSkill.AttackWeakPosint (trans);
	}

	void UpdateEnemyWeakPoint(){
		if (enemyWeakPointTargetTransform != null) {
			Transform trans = enemyWeakPointButton.GetComponent<Transform> ();
			Vector3 pos = GetTargetPos();
			// A rate of 4 per second eases toward the target; looking at a point along the
			// camera's forward keeps the button parallel to the view.
			trans.position = Vector3.Slerp(trans.position, pos, Time.deltaTime * 4.0f);
			trans.LookAt(trans.position + Camera.main.GetComponent<Transform>().forward);
		}
	}

	Vector3 GetTargetPos(){
		Camera cam = Camera.main;
		// Points from the weak point toward the camera; normalizing makes the 1.5 offset world
		// units, so a weak point 10 units away ends 8.5 units from the camera.
		Vector3 dir = cam.GetComponent<Transform> ().position - enemyWeakPointTargetTransform.position;
		dir.Normalize ();
		Vector3 pos = enemyWeakPointTargetTransform.position + dir * 1.5f;
		return pos;
	}
}
