using UnityEngine;

/// <summary>
/// One property row (zoom, accuracy, damage, range, ammo) of a gun on the upgrade page. The page
/// turns the rows of the gun it shows on; each time, the row pops in from nothing to its own size,
/// then the script turns itself off so the next showing pops it again.
/// </summary>
public class GunPropertiesScript : MonoBehaviour {

	public float delay;
	public float time = 0.3f;
	Vector3 rowScale;
	bool scaleKept;

	void OnEnable () {
		if (!scaleKept) {
			rowScale = transform.localScale;
			scaleKept = true;
		}
		transform.localScale = Vector3.zero;
		iTween.ScaleTo (gameObject, iTween.Hash ("scale", rowScale, "time", time, "delay", delay, "easetype", iTween.EaseType.easeOutBack, "oncomplete", "RowShown"));
	}

	void RowShown () {
		enabled = false;
	}
}
