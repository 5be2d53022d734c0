using UnityEngine;

/// <summary>
/// Brings a popup part back to where it started: its position, scale and alpha as the scene
/// placed them. The level popup fades its parts out on close, and CallStart brings them back
/// for the next opening.
/// </summary>
public class MoveUIBase : MonoBehaviour
{
	Vector3 startPosition, startScale;
	float startAlpha;

	void Awake()
	{
		startPosition = transform.position;
		startScale = transform.localScale;
		startAlpha = GetComponent<GUITexture>().color.a;
	}

	void Start()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", startPosition, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
		iTween.ScaleTo(gameObject, iTween.Hash("scale", startScale, "time", 0.3f, "easetype", iTween.EaseType.easeOutBack));
		iTween.FadeTo(gameObject, iTween.Hash("alpha", startAlpha, "time", 0.3f, "easetype", iTween.EaseType.linear));
	}

	public void CallStart()
	{
		Start();
	}
}
