/*
 * Runs the level-complete screen. Awake performs gameConfigs' level-complete action once, guarded
 * by GameConfigs2015.mynew, and hides PlusButtonsAPIExample's buttons. Start rescales every child
 * GUITexture to the screen, places the four named ones, and schedules ShowAd 0.45 seconds later.
 * Update then polls clicks on home, which loads MenuS_1, and on moregames.
 */
using UnityEngine;

public class GameWin : MonoBehaviour
{
    private float buildTexPageHeight = 800f;

    private float buildTexPageWidth = 1280f;

    public GUITexture home;

    public GUITexture moregames;

    public GUITexture patch;

    public GUITexture title;

    public GUITexture[] allTextures;

    private void Awake()
    {
        // Setting mynew to 1 lets this path run only while mynew is 0; ShowAd repeats the action
        // without that guard.
        if (GameConfigs2015.mynew == 0)
        {
            gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page, 1);
            GameConfigs2015.mynew = 1;
            PlusButtonsAPIExample.mee.HideButtons();
        }
    }

    private void ShowAd()
    {
        if (gameConfigs.mee)
        {
            gameConfigs.mee.runActions(gameConfigs.LEVELCOMPLETE_page, 1);
            PlusButtonsAPIExample.mee.HideButtons();
        }
    }

    private void Start()
    {
        this.allTextures = base.transform.GetComponentsInChildren<GUITexture>();
        for (int i = 0; i < this.allTextures.Length; i++)
        {
            this.GuiTextureSizer(this.allTextures[i], this.allTextures[i].pixelInset.width, this.allTextures[i].pixelInset.height);
        }
        // GUITexture positions are viewport fractions from 0 to 1; z only sets draw order.
        this.patch.transform.position = new Vector3(0.125f, 0.22f, 1f);
        this.title.transform.position = new Vector3(0.25f, 0.65f, 5f);
        this.moregames.transform.position = new Vector3(0.525f, 0.4f, 5f);
        this.home.transform.position = new Vector3(0.325f, 0.4f, 5f);
        base.Invoke("ShowAd", 0.45f);
    }

    private void Update()
    {
        if (this.home.GetScreenRect().Contains(Input.mousePosition) && 
            Input.GetMouseButtonDown(0) && 
            this.home.gameObject.activeInHierarchy)
            Application.LoadLevel("MenuS_1");
        if (this.moregames.GetScreenRect().Contains(Input.mousePosition) && 
            Input.GetMouseButtonDown(0) && 
            this.moregames.gameObject.activeInHierarchy)
        {
            gameConfigs.moreGames();
            print("more games");
        }
    }

    private void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
    {
        // Scales a 1280x800 design size to the screen, so a 320x200 inset on a 1920x1080 screen
        // becomes 480x270.
        guitextureName.pixelInset = new Rect(0f, 0f, Screen.width * (textureWidth / this.buildTexPageWidth), 
            Screen.height * (textureHeight / this.buildTexPageHeight));
    }
}
