/*
 * Pressing P saves a PNG screenshot, named by the current tick count, to a ScreenShot folder
 * beside the application's data folder.
 */
using System.IO;
using UnityEngine;

public class ScreenCut : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            // The parent of Application.dataPath, which in the editor is the project root.
            string dir = Path.Combine(Directory.GetParent(Application.dataPath).ToString(), "ScreenShot");
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            string path = Path.Combine(dir, System.DateTime.Now.Ticks + ".png");
            Debug.Log("ScreenImage=" + path);
            ScreenCapture.CaptureScreenshot(path);
        }
    }
}
