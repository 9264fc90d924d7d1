/*
 * Holds the settings for an archive menu screen: a link to the persistent script, cache folder
 * paths, state flags, cover textures, scroll and padding sizes, GUI skins and styles, and text and
 * scroll state for Persian rendering. Two static helpers turn the screen's DPI into a scale factor
 * against a reference of 101 DPI.
 */
using UnityEngine;
using Vuforia;
using PersianRenderer;

public class ArchiveController : MonoBehaviour
{
    /// <summary>
    /// Reference density; it is also the value used when the device reports no DPI, which makes the
    /// scale exactly 1.
    /// </summary>
    private const float DEFAULT_DPI = 101f;

    public bool archive_active;
    private PersistentScript1 ps1;                          // connection to meta/persistent object to save and pass variables
    private string RootFolderPath;                          // path root folder
    private string CacheFolderPath;                         // path to cache forder for the app
    public bool archive_loading;
    public bool _touched;
    private bool main_dataset_cache_exist;

    public GUIStyle hiddenStyle;
    Interface_1 intr_1;

    public Texture2D rozname;
    public Texture2D syvanix2;
    public Texture2D syvanix67;
    public Texture2D gorohemajalat;
    public Texture2D danestaniha;
    public Texture2D bistochar;
    public Texture2D dastan;
    public Texture2D javan;
    public Texture2D sarnakh;
    public Texture2D bacheha;
    public Texture2D sarzamin;
    public Texture2D tamashagar;
    public Texture2D docharkhe;
    public Texture2D zamaem;
    public Texture2D white_back;

    //entire scrol size (first one)
    public int scroll_move = 450;
    public int scroll_end = 2000;

    //Entire scroll-menu size (second one)
    public int scroll_width = 1000;
    public int scroll_height = 1000;
    //Intern empty space
    public int menu_height = 143;
    public int menu_padding = 40;
    public int BTN_padding = 40;

    //GUI Skins for elements
    public GUISkin mySkin;
    public GUIStyle style3;
    public GUIStyle style4;

    //textures
    public Texture2D back;
    public Texture2D logo;
    public Texture2D bg;
    public Texture2D bazgasht;

    public string lol;
    public int scroll_begin;

    public string[] title;
    string title_temp;
    int i;
    string renderStr;
    PersianRenderer.NumberMode numbermode;
    Vector2 LogicScroll = Vector2.zero;
    Vector2 renderScroll = Vector2.zero;
    /// <summary>
    /// Screen.height * 80 is divided as integers before conversion, so the gain is one tenth of the
    /// height rounded down: 1599 px gives 159.
    /// </summary>
    private float scroll_gain = (Screen.height) * 80 / 800;
    public GUIStyle font_style;


    /// <summary>
    /// Unity reports 0 when it cannot read the density, so 0 is replaced with the reference value.
    /// </summary>
    private static float GetDPI()
    {
        return Screen.dpi == 0 ? DEFAULT_DPI : Screen.dpi;
    }

    /// <summary>
    /// Ratio of the real density to 101: a 202 DPI screen gives 2.0, and an unknown DPI gives 1.0.
    /// </summary>
    private static float GetScale()
    {
        return GetDPI() / DEFAULT_DPI;
    }
}
