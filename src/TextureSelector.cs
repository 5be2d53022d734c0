/*
 * Sets this object's GUITexture to the texture entry chosen by the RandomTextureChanger index on
 * Upgrade_Bg.
 */
using UnityEngine;

public class TextureSelector : MonoBehaviour
{
    public Texture[] texture;
    RandomTextureChanger randomTextureChanger;
    int index;

    void Start()
    {
        randomTextureChanger = GameObject.Find("Upgrade_Bg").GetComponent<RandomTextureChanger>();
        index = randomTextureChanger.GetIndex();
        gameObject.GetComponent<GUITexture>().texture=texture[index];
    }
}
