/*
 * After Init, indexes the Image components on its direct children by GameObject name and returns
 * them by name.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UGUIAtlas : MonoBehaviour
{
    private Dictionary<string, Image> m_sprites = new Dictionary<string, Image>();
    public UGUIAtlas()
    {
    }

    public void Init()
    {
        Transform child = transform;
        for (int i = 0; i < child.childCount; i++)
        {
            Image img = child.GetChild(i).GetComponent<Image>();
            if (img != null)
            {
                // A duplicate name, or a second call to Init, throws from Dictionary.Add.
                m_sprites.Add(img.name, img);
            }
        }
    }

    public Image GetSprite(string spriteName)
    {
        // An unknown name throws KeyNotFoundException.
        return m_sprites[spriteName];
    }
}
