/*
 * Asset data holding an icon, a title and linked text sections, plus a flag named loadedLayout.
 */
using UnityEngine;

public class ReadmeStarSparrow : ScriptableObject
{
    public Texture2D icon;
    public string title;
    public Section[] sections;
    public bool loadedLayout;

    [System.Serializable]
    public class Section
    {
        public string heading, text, linkText, url;
    }
}
