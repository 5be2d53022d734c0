/*
 * Picks one of the assigned textures at random for this object's GUITexture. Outside the MenuPage
 * scene, it also sets the LoadingHandler's x and y position according to which texture was chosen.
 */
using UnityEngine;

public class RandomTextureChanger : MonoBehaviour {

    public Texture[] texture;
    private int index;
    LoadingHandler handler;

    void Start()
    {
        // Integer Range excludes the maximum, so index lies in 0..Length-1.
        index = UnityEngine.Random.Range(0, texture.Length);
        gameObject.GetComponent<GUITexture>().texture = texture[index];
        
        if (Application.loadedLevelName != "MenuPage")
        {
            handler = GameObject.Find("LoadingHandler").GetComponent<LoadingHandler>();
            if (index == 0)
            {
                handler.xpos = 955;
                handler.ypos = 790;
            }
            else
            {
                handler.xpos = 484;
                handler.ypos = 788;
            }
        }
    }

    public int GetIndex()
    {
        return index;
    }
	
}
