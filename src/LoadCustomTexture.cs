/*
 * Lets the player pick a gallery image and sets it as the main texture of a shared material. It
 * spawns a warning object when the picked image is wide rather than tall.
 */
using UnityEngine;

public class LoadCustomTexture : MonoBehaviour
{
    public Material material;
    Texture2D image;
    public Texture2D debugImage;

    public GameObject warning;

    public void Load()
    {
        Debug.Log("Loading");

        int maxSize = 1024;
        // The callback runs when the picker returns; a null path falls back to debugImage.
        NativeGallery.GetImageFromGallery((path) =>
        {
            Debug.Log(path);

            if (path != null)
            {
                // Warns when width is at least 0.8 of height. For example, 1000x1200 gives 1000 >=
                // 960, so a warning spawns, and the image still loads.
                if (NativeGallery.GetImageProperties(path).width >= NativeGallery.GetImageProperties(path).height * 0.8f)
                {
                    Debug.Log(NativeGallery.GetImageProperties(path).width + ", " + NativeGallery.GetImageProperties(path).height);
                    Instantiate(warning, GameObject.Find("ResultSpawnerPoint").transform.position,
                        Quaternion.identity);
                }
                image = NativeGallery.LoadImageAtPath(path, maxSize, true, true, false);
                Debug.Log("Done");
                material.SetTexture("_MainTex", image);
            }
            else
            {
                Debug.Log("Could not load");
                image = debugImage;
            }
        }, "", "image/*");

        Debug.Log("Done");
        material.mainTexture = image;
        material.SetTexture("_MainTex", image);
    }
}
