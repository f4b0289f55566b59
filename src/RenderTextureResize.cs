/*
 * Matches a render texture to the main camera's size divided by downsample, checking once a
 * second; on a change it releases this camera's old target and gives a new texture with a 16-bit
 * depth buffer to both the camera and the RawImage.
 */
using UnityEngine;
using UnityEngine.UI;

public class RenderTextureResize : MonoBehaviour
{
    private int width = 960;
    private int height = 540;
    public int downsample = 2;
    public RenderTexture renderTexture;
    public RawImage rawImage;
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("ResizeRenderTexture", 0.0f, 1f);
    }

    void ResizeRenderTexture()
    {
        // Integer division: a 1920 x 1080 camera with downsample 2 gives 960 x 540.
        width = Camera.main.pixelWidth / downsample;
        height = Camera.main.pixelHeight / downsample;

        if (width != renderTexture.width || height != renderTexture.height)
        {
            Debug.Log("Resize ... " + width + " x " + height);
            GetComponent<Camera>().targetTexture.Release();
            renderTexture = new RenderTexture(width, height, 16);
            GetComponent<Camera>().targetTexture = renderTexture;
            rawImage.texture = renderTexture;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnDestroy()
    {
        CancelInvoke();
    }

}
