using UnityEngine;

/// <summary>
/// Base class for image effects
/// </summary>
[RequireComponent(typeof(Camera))]
[AddComponentMenu("")]
public class ImageEffectBase : MonoBehaviour {

    // Shader
    public Shader shader;
    // Material created with shader
    private Material m_Material;

    // Called when start
    protected virtual void Start() {
        // Disable if we don't support image effects
        if (!SystemInfo.supportsImageEffects) {
            // Subclasses that override Start should call this, so unsupported hardware or shaders
            // disable the effect.
            enabled = false;
            return;
        }
        if (!shader || !shader.isSupported) {
            enabled = false;
        }
    }

    // Returns a material created with a shader
    protected Material material {
        get {
            if (m_Material == null) {
                m_Material = new Material(shader);
                // A hidden, unsaved material must be destroyed by hand, as OnDisable does; the
                // next access recreates it.
                m_Material.hideFlags = HideFlags.HideAndDontSave;
            }
            return m_Material;
        }
    }

    // Destroy material when destroyed
    protected virtual void OnDisable() {
        if (m_Material) {
            DestroyImmediate(m_Material);
        }
    }
}
