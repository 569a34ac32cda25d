/*
 * Shares the high score together with a screenshot. OnPushShare builds the text from
 * MainMenuManagerSCR.m_ScoreHigh. Share starts the capture coroutine, waits for the end of the
 * frame, and passes the text, an empty URL and the screenshot path to SocialConnector.Share.
 * Capture and share both use the path from GetScreenShotPath, and DeleteCapture removes that same
 * file.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class ShareManagerSCR : MonoBehaviour {

    public MainMenuManagerSCR m_MainMenuManagerSCR;

    public string textTest;

    // Use this for initialization
    void Start () {
	
	}
	
    // Update is called once per frame
    void Update () {
	
	}

    public void OnPushShare()
    {
        // The number is formatted with group separators, giving text such as HIGH SCORE 12,345pt
        // followed by a hashtag line.
        textTest = "HIGH SCORE " + m_MainMenuManagerSCR.m_ScoreHigh.ToString("#,##0") + "pt";
        textTest += "\n#InstantHeros";
        StartCoroutine(Share());
    }

    private IEnumerator Share()
    {
        ScreenShot();
        yield return new WaitForEndOfFrame();

        // シェアする文章
        string text = textTest;
        // シェアする画像のあるURL
        string url = string.Empty;
        string texture_url = GetScreenShotPath();

        SocialConnector.Share(text, url, texture_url);
    }

    public void ScreenShot()
    {
        StartCoroutine(UploadPNG());
    }

    private IEnumerator UploadPNG()
    {
        // Waitfor the end of frame
        // フレーム終了まで待機
        yield return new WaitForEndOfFrame();

        // フレームサイズを取る
        int width = Screen.width;
        int height = Screen.height;

        // Creates a new texture
        // テクスチャ生成
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        // Draws pixel on screen
        // スクリーン上にピクセル描写
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);

        // Apply to the texture
        // テクスチャ適用
        tex.Apply();

        // to png data
        // pngデータに変換
        byte[] pngData = tex.EncodeToPNG();
        // The PNG bytes are already encoded, so the texture can be freed before the file is
        // written.
        Destroy(tex);

        // screenShot.png -> PersistentDataPath
        // Play書き出し
        string cPath = GetScreenShotPath();
        // This overwrites any earlier capture at the same path.
        File.WriteAllBytes(cPath, pngData);
    }

    private string GetScreenShotPath()
    {
        string path = string.Empty;

        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                path = Application.persistentDataPath + "/screenShot.png";
                break;
            case RuntimePlatform.IPhonePlayer:
                path = Application.persistentDataPath + "/screenShot.png";
                break;
            // Other platforms, such as the editor, use a path relative to the working directory.
            default:
                path = "screenShot.png";
                break;
        }

        return path;
    }

    public void DeleteCapture()
    {
        File.Delete(GetScreenShotPath());
    }
}
