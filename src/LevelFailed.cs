/*
 * Shows the level-failed screen. On Awake it runs a page action once, scales every child
 * GUITexture from a 1280x800 layout to the current screen, places the buttons and labels, and
 * fills the labels from the saved coin and score totals. Update then checks the mouse every frame
 * against the home, retry and more-games buttons. Home and retry both restore volume and time
 * scale before changing scene. The static instance lets other scripts reach this screen.
 */
using UnityEngine;

public class LevelFailed : MonoBehaviour
{

    public GUITexture bg_back, patch, home, title, retry, moreGames;
    public GUIText coins, score, totalScore;
    public static LevelFailed instance;

    public GUITexture[] allTextures;
    private float buildTexPageWidth = 1280;
    private float buildTexPageHeight = 800;

    void Awake()
    {
        // GameConfigs2015.mynew acts as a static once-flag: after the first pass sets it to 1,
        // this block is skipped for as long as it stays 1.
        if (GameConfigs2015.mynew == 0 && gameConfigs.mee)
        {
            gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page, 1);
            GameConfigs2015.mynew = 1;
            PlusButtonsAPIExample.mee.HideButtons();
        }
        instance = this;
        // This includes the button textures, so they are resized before their positions are set
        // below.
        allTextures = transform.GetComponentsInChildren<GUITexture>();
        for (int i = 0; i < allTextures.Length; i++)
        {
            // Each texture's current inset size is read as its size in the 1280x800 layout, and
            // GuiTextureSizer replaces it with the scaled size.
            GuiTextureSizer(allTextures[i], allTextures[i].pixelInset.width, allTextures[i].pixelInset.height);
        }
        // Positions are viewport fractions. The z value only orders drawing, so labels at 6 draw
        // over buttons at 5, and those draw over the patch at 1.
        bg_back.transform.position = new Vector3(0.00f, 0.00f, 0f);
        patch.transform.position = new Vector3(0.00f, 0.25f, 1);
        home.transform.position = new Vector3(0.30f, 0.15f, 5);
        title.transform.position = new Vector3(0.25f, 0.635f, 5);
        retry.transform.position = new Vector3(0.50f, 0.14f, 5);
        moreGames.transform.position = new Vector3(0.65f, -1.50f, 5);
        // Font size scales with screen width: a 1280-wide screen gives 64 and a 640-wide one gives
        // 32.
        score.guiText.fontSize = Screen.width / 20;
        coins.guiText.fontSize = Screen.width / 20;
        totalScore.guiText.fontSize = Screen.width / 20;
        score.transform.position = new Vector3(0.75f, 0.59f, 6);
        coins.transform.position = new Vector3(0.16f, 0.51f, 6);
        totalScore.transform.position = new Vector3(0.75f, 0.49f, 6);
        score.guiText.text = "" + 0;
        coins.guiText.text = "" + PlayerPrefs.GetInt("Total_Coins");
        totalScore.guiText.text = "" + PlayerPrefs.GetInt("Total_Score");
    }

    public void ShowAd()
    {
        if (gameConfigs.mee)
        {

            gameConfigs.mee.runActions(gameConfigs.LEVELFAIL_page, 1);

            PlusButtonsAPIExample.mee.HideButtons();
        }
    }

    void Update()
    {

        // Clicks are read straight from the mouse position each frame. The activeInHierarchy check
        // keeps a hidden button from reacting.
        if (home.GetScreenRect().Contains(Input.mousePosition))
        {
            if (Input.GetMouseButtonDown(0) && home.gameObject.activeInHierarchy)
            {
                AudioListener.volume = 1;
                BikeAnimation.isCrashed = false;
                MenuManager.selectMenu = 0;
                // LoadLevel takes effect at the end of the frame, so the two lines after it still
                // run.
                Application.LoadLevel("MenuS_1");
                BikeControl1.lights = false;
                Time.timeScale = 1f;
            }
        }

        if (retry.GetScreenRect().Contains(Input.mousePosition))
        {
            if (Input.GetMouseButtonDown(0) && retry.gameObject.activeInHierarchy)
            {
                AudioListener.volume = 1;
                BikeAnimation.isCrashed = false;
                Time.timeScale = 1;
                // Reloads the level whose name was last stored in Loading.levelName, counting
                // coins again from the saved total, as Loading does.
                LevelComplete.new_total_Coins = PlayerPrefs.GetInt("Total_Coins");
                Application.LoadLevel(Loading.levelName);
                BikeControl1.lights = false;
            }
        }
        if (moreGames.GetScreenRect().Contains(Input.mousePosition))
        {
            if (Input.GetMouseButtonDown(0) && moreGames.gameObject.activeInHierarchy)
            {
                gameConfigs.moreGames();
                print("LevelFailed_MoreGames");
            }
        }
    }
    void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
    {
        // For example, a 320x100 inset on a 1920x1080 screen becomes 1920*(320/1280)=480 by
        // 1080*(100/800)=135. X and y are zeroed so that the transform alone places the texture.
        guitextureName.pixelInset = new Rect(0f, 0, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
    }
}
