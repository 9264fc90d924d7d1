/*
 * At startup this finds the scene's persistent script and makes sure a JSON cache folder exists.
 * Each OnGUI pass draws a top bar with a refresh button only while DataSetIsCloud is true. Refresh
 * clears the persistent script's in-memory dictionaries and tracker, then destroys the parent cube
 * and every main1 object. ResizeGUI places rects designed on a 2048x1536 reference layout onto the
 * real screen, anchored by a two-letter code.
 */
using System.IO;
using UnityEngine;
using Vuforia;

public class DynamicTargetsAndGui : MonoBehaviour
{
    public Texture2D bg_1;
    public Texture2D left_text;
    public Texture2D right_text;
    public Texture2D refresh_icon;
    public Texture2D back_icon;
    public GUIStyle _style_1;


    private bool DataSetIsCloud;
    private PersistentScript1 ps1;
    private bool message_1_flag;
    private bool mChipsObjectCreated = true;

    private void Update()
    {

    }

    void Start()
    {

        // The scene must contain an object named "PersistentObject" carrying PersistentScript1,
        // because Find returns null when no such object exists.
        ps1 = GameObject.Find("PersistentObject").GetComponent<PersistentScript1>();
        DataSetIsCloud = false;

        // create json cache folder
        string CachePath = Application.persistentDataPath;
        // The folder sits under persistentDataPath and is only created when it is missing, so
        // later starts reuse it.
        string CacheFolderPath = Path.Combine(CachePath, "CacheJasonContent");
        if (!Directory.Exists(CacheFolderPath))
        {
            Directory.CreateDirectory(CacheFolderPath);
        }
    }


    void OnGUI()
    {
        // Start sets this to false, so the bar stays hidden until the flag is changed.
        if (DataSetIsCloud)
        {
            GUI.DrawTexture(ResizeGUI(new Rect(0, 0, 5000, 90), "ct"), bg_1);
            GUI.DrawTexture(ResizeGUI(new Rect(25, 0, 478, 90), "rt"), right_text);
            GUI.DrawTexture(ResizeGUI(new Rect(150, 0, 291, 90), "lt"), left_text);
            GUI.DrawTexture(ResizeGUI(new Rect(25, 0, 94, 90), "lt"), refresh_icon);
            // An empty-label button over the 119-unit refresh area on the left acts as the refresh
            // control.
            if (GUI.Button(ResizeGUI(new Rect(0, 0, 119, 90), "lt"), "", _style_1))
            {
                // The cached data is cleared before the scene objects are destroyed.
                ps1.jsonInRamDic.Clear();
                ps1.main1ContainerInRamDic.Clear();
                ps1.current_name_tracker = null;
                var parent_cube = GameObject.Find("parent_cube");
                Destroy(parent_cube);
                main1[] all_obj_contents = GameObject.FindObjectsOfType<main1>();
                foreach (main1 obj in all_obj_contents)
                {
                    Destroy(obj.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Scale follows the shorter side: portrait uses width/2048, landscape uses height/1536. On
    /// 1920x1080 the factor is 1080/1536 ≈ 0.703, so a 478-unit width becomes about 336 px.
    /// </summary>
    public static Rect ResizeGUI(Rect _rect, string _type)
    {
        float realwidth;
        float realheight;
        float realx;
        float realy;
        Rect returnrect = new Rect(0, 0, 0, 0);
        if (Screen.width <= Screen.height)
        {
            realwidth = (Screen.width) * _rect.width / 2048;
            realheight = Screen.width * _rect.height / 2048;
            realx = Screen.width * _rect.x / 2048;
            realy = Screen.width * _rect.y / 2048;
        }
        else
        {
            realwidth = Screen.height * _rect.width / 1536;
            realheight = Screen.height * _rect.height / 1536;
            realx = Screen.height * _rect.x / 1536;
            realy = Screen.height * _rect.y / 1536;
        }
        // Each anchor accepts both letter orders, and an unknown code falls through to a zero-size
        // rect.
        if (_type == "lt" || _type == "tl")
        {
            returnrect = new Rect(0 + realx, 0 + realy, realwidth, realheight);
        }
        else if (_type == "lb" || _type == "bl")
        {
            returnrect = new Rect(0 + realx, Screen.height - realy - realheight, realwidth, realheight);

        }
        else if (_type == "rt" || _type == "tr")
        {
            // Right anchors measure x inward from the right edge: with x 25 and width 478 on
            // 1920x1080, the left edge is 1920 − 17.6 − 336.1 ≈ 1566 px.
            returnrect = new Rect((Screen.width) - realx - realwidth, 0 + realy, realwidth, realheight);
        }
        else if (_type == "rb" || _type == "br")
        {
            returnrect = new Rect((Screen.width) - realx - realwidth, Screen.height - realy - realheight, realwidth, realheight);
        }
        else if (_type == "cb" || _type == "bc")
        {
            // For centred anchors, x is halved and used as a shift left of centre; Screen.width /
            // 2 is integer division.
            returnrect = new Rect((Screen.width / 2) - realx / 2 - realwidth / 2, (Screen.height) - realy - realheight, realwidth, realheight);
        }
        else if (_type == "cc")
        {
            returnrect = new Rect((Screen.width / 2) - realx / 2 - realwidth / 2, (Screen.height / 2) - realy / 2 - realheight / 2, realwidth, realheight);
        }
        else if (_type == "ct" || _type == "tc")
        {
            returnrect = new Rect((Screen.width / 2) - realx / 2 - realwidth / 2, 0 + realy, realwidth, realheight);
        }
        else if (_type == "lc" || _type == "cl")
        {
            returnrect = new Rect(0 + realx, (Screen.height / 2) - realy / 2 - realheight / 2, realwidth, realheight);
        }
        else if (_type == "rc" || _type == "cr")
        {
            returnrect = new Rect((Screen.width) - realx - realwidth, (Screen.height / 2) - realy / 2 - realheight / 2, realwidth, realheight);
        }
        else if (_type == "free")
        {
            // "free" scales the rect without moving it to any edge.
            returnrect = new Rect(realx, realy, realwidth, realheight);
        }
        return returnrect;
    }
}
