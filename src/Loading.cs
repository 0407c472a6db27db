/*
 * Shows a loading bar that grows by one percent per frame. At 100 percent it reloads the saved
 * coin total and loads the scene named by the static levelName.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{

    public GUITexture loading, Load, LoadBg;
    float Perc;
    public GUIText percText;

    public static string levelName = "";

    private float buildTexPageWidth = 1280;
    private float buildTexPageHeight = 800;

    void Start()
    {
        // Passing the reference size itself makes the loading texture fill the whole screen.
        GuiTextureSizer(loading, buildTexPageWidth, buildTexPageHeight);
        Invoke("fill", 0);
        Perc = 0;
       
    }
    void fill()
    {
    }
    void Update()
    {

        // Progress counts frames, not load work, so the bar fills over 100 frames, about 1.7
        // seconds at 60 fps.
        if (Perc < 100)
        {
            Perc = Perc + 1f;
        }
        percText.text = Perc + "%";
        // The bar width is in fixed pixels: at 40 percent it is 100 of 250 pixels wide.
        Load.pixelInset = new Rect(0f, 0f, 250 * (Perc / 100), 15);
        if (Perc >= 100)
        {
            LevelComplete.new_total_Coins = PlayerPrefs.GetInt("Total_Coins");
			Application.LoadLevel (levelName);
        }
    }
    void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
    {
        guitextureName.pixelInset = new Rect(0f, 0, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
    }
}
