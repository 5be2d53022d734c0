using UnityEngine;

public class PlayerHealth : MonoBehaviour {

    float health;
    float fullWidth;
    GUITexture healthBar;
	void Start () {
        healthBar= gameObject.GetComponent<GUITexture>();
        fullWidth = healthBar.pixelInset.width;
	}
	
    /// <summary>
    /// Expects health as a percentage from 0 to 100, scaling the full width the bar had at Start.
    /// </summary>
    public void AdjustHealthBar(float health)
    {
        healthBar.pixelInset = new Rect(healthBar.pixelInset.x, healthBar.pixelInset.y, (fullWidth * health) / 100, healthBar.pixelInset.height);
    }
}
