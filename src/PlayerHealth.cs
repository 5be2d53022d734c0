using UnityEngine;

public class PlayerHealth : MonoBehaviour {

    float health;
    GUITexture healthBar;
	void Start () {
        healthBar= gameObject.GetComponent<GUITexture>();
	}
	
    /// <summary>
    /// Expects health as a percentage from 0 to 100, scaling the current width rather than a stored
    /// full width.
    /// </summary>
    public void AdjustHealthBar(float health)
    {
        // Each call multiplies the current width, so two calls at 50 leave a quarter of the bar.
        healthBar.pixelInset = new Rect(healthBar.pixelInset.x, healthBar.pixelInset.y, (healthBar.pixelInset.width * health) / 100, healthBar.pixelInset.height);
    }
}
