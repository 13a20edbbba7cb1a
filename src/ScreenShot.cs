/*
 * Saves a PNG screenshot when K is pressed. The coroutine waits for end of frame so rendering is
 * finished, copies the screen pixels into a texture, encodes it, and writes it under a Desktop
 * folder inside the application's data path.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ScreenShot : MonoBehaviour
{
    private int count;

    private void Update()
    {
        if (Input.GetKeyDown("k")) StartCoroutine(ScreenshotEncode());
    }

    private IEnumerator ScreenshotEncode()
    {
        yield return new WaitForEndOfFrame();

        var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        yield return 0;

        var bytes = texture.EncodeToPNG();
        Directory.CreateDirectory(Application.dataPath + "/Desktop");
        // The counter gives successive files the names testscreen-0.png, testscreen-1.png and so
        // on. It restarts at 0 each session.
        File.WriteAllBytes(Application.dataPath + "/Desktop/testscreen-" + count + ".png", bytes);

        count++;
        // Frees the temporary texture once its bytes are written.
        DestroyObject(texture);
    }
}
