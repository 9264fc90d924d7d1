/*
 * Builds one flat textured picture item under MAIN_PARENT from the same packed arrays as the model
 * items. The constructor applies the same in-place edits to f (negated y offsets, timings in
 * seconds, absolute out-delay), creates pct_cube with a Sprite35 component, sets its collider
 * depth and render queue from the layer, places and scales it, forces its alpha, and may add a
 * LinkButton. tween_1 and tween_2 then move and fade pct_cube itself, and its
 * Model3DItweenGmoTarget receives the out-tweens' MovingFinished message.
 */
using UnityEngine;
using System.Collections.Generic;
public class Pct
{
	public GameObject MAIN_PARENT;
    public GameObject pct_cube;
    public GameObject middle_parent1;
    public int num;
    public float X, Y, Z, W, H;
    int z;
    /// <summary>
    /// Same layout as in the model item: s[0] and s[1] are ease names, s[2] is the link text, and
    /// s[3] to s[6] are comma lists.
    /// </summary>
    List<string> s = new List<string>();
    /// <summary>
    /// texture[0] is the picture's texture and texture[1] to texture[6] are the menu textures, so
    /// seven entries are needed.
    /// </summary>
    List<Texture2D> texture = new List<Texture2D>();
    List<float> f = new List<float>();
    List<int> iii = new List<int>();

    public Pct(int _num, float _X, float _Y, float _Z, float _W, float _H, int _z, 
                Texture2D[] _texture, 
                float[] _f, 
                string[] _s, 
                int[] _i, GameObject _parent)
    {
        num = _num;
        X = _X; Y = _Y; Z = _Z; W = _W; H = _H;
        // Layer index plus one, so layer 0 still gives a nonzero collider depth and render queue;
        // both are derived from it below.
        z = _z + 1;
        // Copied into lists, so the edits to f and s leave the caller's arrays untouched.
        s.AddRange(_s);
        texture.AddRange(_texture);
        f.AddRange(_f);
        iii.AddRange(_i);
		MAIN_PARENT = _parent;

    // Unparsable entries remain 0, so "2,x" gives {2, 0}.
    string[] linkPositionX_arr = s[3].Split(',');
        string[] linkPositionY_arr = s[4].Split(',');
        float[] linkPositionX = new float[linkPositionX_arr.Length];
        float[] linkPositionY = new float[linkPositionY_arr.Length];
        for (int i = 0; i < linkPositionX_arr.Length; i++)
        {
            float.TryParse(linkPositionX_arr[i], out linkPositionX[i]);
        }
        for (int i = 0; i < linkPositionY_arr.Length; i++)
        {
            float.TryParse(linkPositionY_arr[i], out linkPositionY[i]);
        }

        string[] MenuElement = s[5].Split(',');
        string[] MenuElementSubAction = s[6].Split(',');
        Texture2D[] MenuTexture = new Texture2D[6];
        for (int i = 0; i < MenuTexture.Length; i++)//six elements at most
        {
             MenuTexture[i] = texture[i+1];
        }

        // Same negation as in the model item: f[5] = 3 with Y = 1 places the picture at local y
        // -2.
        f[5] = f[5] * (-1);
        f[7] = f[7] * (-1);
        f[9] = f[9] * (-1);
		
		f[17] = f[17] /1000f ;
    	f[18] = f[18] /1000f ;
    	f[19] = f[19] /1000f ;
    	f[20] = f[20] /1000f ;
		
        // For example, f[17] of 0.2, f[18] of 0.8 and f[19] of 1.0 give 2.0 seconds from
        // construction before the out-tween starts.
        f[19] = f[19] + f[17] + f[18];

        pct_cube = new GameObject("pct_" + num.ToString());
        Sprite35 sprite35_gmo1 = pct_cube.AddComponent<Sprite35>();
        // The BoxCollider and renderer used next must be present once BuildSprite35 has run;
        // otherwise GetComponent returns null and the access throws.
        sprite35_gmo1.BuildSprite35();
        // Depth grows with the layer: z*20 is integer math, then divided by 1000f, so _z = 0 gives
        // 0.02 and _z = 2 gives 0.06.
        pct_cube.GetComponent<BoxCollider>().size = new Vector3(1f,1f,z*20/1000f);

        // Higher layers get later queues and draw after lower ones, five slots a layer (a sound
        // box needs five): _z = 0 gives queue 6, _z = 1 gives 11.
        pct_cube.renderer.material.renderQueue = z*5+1;

        // Turns the picture about z by f[10] degrees in the negative direction.
        pct_cube.transform.Rotate(0f, 0f, -1f * f[10]);

        middle_parent1 = new GameObject("pct_cube_middle_parent1_" + num.ToString());
        // The picture hangs directly under MAIN_PARENT; middle_parent1 is not parented and is only
        // handed to LinkButton.
        pct_cube.transform.parent = MAIN_PARENT.transform;

   
       
            // A move-in neither shifts nor hides the picture at the start; it always begins at X +
            // f[4], Y + f[5] and is visible at once.
            pct_cube.transform.localPosition = new Vector3(X + f[4], 
                                                     Y + f[5], Z);
            // Scale comes from f[2] and f[3] directly, with z fixed at 1 and no W factor.
            pct_cube.transform.localScale =  new Vector3(f[2], f[3],1);

            



            // Alpha is forced to 1, or to 0 when fade-in is on under the moving effect, so the
            // fade-in starts from transparent.
            Color alpha_tempColor = pct_cube.renderer.material.color;
            pct_cube.renderer.material.color = new Color(
                                        alpha_tempColor.r,
    								    alpha_tempColor.g,
    								    alpha_tempColor.b,
                                        1);
            // Moving effect f[11] and fade-in f[15] both on gives alpha 0, ready for the FadeTo to
            // 1 in tween_1.
            if(f[11] >.5 && f[11] < 1.5 && f[15] >.5 && f[15] < 1.5)//Final Alpha opacity
            {
                    pct_cube.renderer.material.color = new Color(
                                                alpha_tempColor.r,
                								alpha_tempColor.g,
                								alpha_tempColor.b,
                                                0);
            }

            // Set after the colour, so only the texture is replaced.
            pct_cube.renderer.material.mainTexture = texture[0];

             // Skipped only when f[21] is about 0 and s[2] is empty or one space.
             if (f[21] > -0.5 && f[21] <.5 && (s[2] == string.Empty || s[2]==" "))
            {
            
            } 
            else{
            // Added by type name; the cast below fetches the same component to configure it.
            pct_cube.AddComponent("LinkButton");
            //reshape link
            if(s[2] == string.Empty || s[2]==" ")
            {
                // Reached when only f[21] asked for the button; s[2] becomes "Nand" or " Nand".
                s[2] += "Nand";    
            }

            ((LinkButton)pct_cube.GetComponent("LinkButton")).SetParameter(f[21], 
                                        s[2], 
                                        MenuTexture, 
                                        f[22],
                                        middle_parent1, 
                                        new float[4],
                                        f[23],
                                        linkPositionX,
                                        linkPositionY,
                                        MenuElementSubAction,
                                        MenuElement);
            }
        
        // The out-tweens send MovingFinished to the cube's own components; this one then hides
        // the picture and its collider, as it does for a model.
        pct_cube.AddComponent<Model3DItweenGmoTarget>();
        // Both tweens start now; f[19] already includes the in-tween's delay and time, so they run
        // in order.
        tween_1();
        tween_2();
    }

    /// <summary>
    /// When f[11] is on, optionally moves pct_cube to X + f[6], Y + f[7] and fades it to alpha 1,
    /// with delay f[17], time f[18] and ease s[0]; no onstart message is needed because the picture
    /// is never hidden at the start.
    /// </summary>
    public void tween_1()
    {
        if (f[11] > .5 && f[11] < 1.5) // Moving effect
        {
            if (f[13] > .5 && f[13] < 1.5)
            {
                iTween.MoveTo(pct_cube, iTween.Hash(
                                                        "islocal",true, 
                                                        "x", X + f[6],
                                                        "y", Y + f[7],
                                                        "delay", f[17], 
                                                        "time", f[18], 
                                                        "easetype", TranslateEase(s[0])
                                                        ));
            }
            if (f[15] > .5 && f[15] < 1.5) // Final Alpha opacity
            {
                    iTween.FadeTo(pct_cube, iTween.Hash("alpha",1, 
                                                        "delay", f[17],
                                                        "time", f[18], 
                                                        "easetype", TranslateEase(s[0])));
            }
        }
    }

    /// <summary>
    /// When f[12] is on, optionally moves pct_cube to X + f[8], Y + f[9] and fades it to 0, with
    /// delay f[19], time f[20] and ease s[1]; each finished tween sends MovingFinished to pct_cube.
    /// </summary>
    public void tween_2()
    {
        if (f[12] > .5 && f[12] < 1.5)
        {
            if (f[14] > .5 && f[14] < 1.5)
            {
                iTween.MoveTo(pct_cube, iTween.Hash(
                                                        "islocal",true,
                                                        "x", X + f[8],
                                                        "y", Y + f[9],
                                                        "delay", f[19], 
                                                        "time", f[20], 
                                                        "easetype", TranslateEase(s[1]), 
                                                        "oncomplete", "MovingFinished",
                                                        "oncompletetarget", pct_cube
                                                        
                                                        ));
            }
            if (f[16] > .5 && f[16] < 1.5) // Final Alpha opacity
            {
                iTween.FadeTo(pct_cube, iTween.Hash("alpha",0, 
                                                    "delay", f[19],
                                                    "time", f[20], 
                                                    "easetype", TranslateEase(s[1]), 
                                                    "oncomplete", "MovingFinished",
                                                    "oncompletetarget", pct_cube));
            }
        }
    }

    /// <summary>
    /// Destroys pct_cube along with its components.
    /// </summary>
    void MovingFinished()
    {
        Object.Destroy(pct_cube);
    }


    /// <summary>
    /// Same exact-match mapping as in the model item; unknown or null names give easeInOutQuad.
    /// </summary>
    iTween.EaseType TranslateEase(string str_ease)
    {
        if (str_ease == "easeInBack")
            return iTween.EaseType.easeInBack;

        if (str_ease == "easeInBounce")
            return iTween.EaseType.easeInBounce;

        if (str_ease == "easeInCirc")
            return iTween.EaseType.easeInCirc;

        if (str_ease == "easeInCubic")
            return iTween.EaseType.easeInCubic;

        if (str_ease == "easeInElastic")
            return iTween.EaseType.easeInElastic;

        if (str_ease == "easeInExpo")
            return iTween.EaseType.easeInExpo;

        if (str_ease == "easeInOutBack")
            return iTween.EaseType.easeInOutBack;

        if (str_ease == "easeInOutBounce")
            return iTween.EaseType.easeInOutBounce;

        if (str_ease == "easeInOutCirc")
            return iTween.EaseType.easeInOutCirc;

        if (str_ease == "easeInOutCubic")
            return iTween.EaseType.easeInOutCubic;

        if (str_ease == "easeInOutElastic")
            return iTween.EaseType.easeInOutElastic;

        if (str_ease == "easeInOutExpo")
            return iTween.EaseType.easeInOutExpo;

        if (str_ease == "easeInOutQuad")
            return iTween.EaseType.easeInOutQuad;

        if (str_ease == "easeInOutQuart")
            return iTween.EaseType.easeInOutQuart;

        if (str_ease == "easeInOutQuint")
            return iTween.EaseType.easeInOutQuint;

        if (str_ease == "easeInOutSine")
            return iTween.EaseType.easeInOutSine;

        if (str_ease == "easeInQuad")
            return iTween.EaseType.easeInQuad;

        if (str_ease == "easeInQuart")
            return iTween.EaseType.easeInQuart;

        if (str_ease == "easeInQuint")
            return iTween.EaseType.easeInQuint;

        if (str_ease == "easeInSine")
            return iTween.EaseType.easeInSine;

        if (str_ease == "easeOutBack")
            return iTween.EaseType.easeOutBack;

        if (str_ease == "easeOutBounce")
            return iTween.EaseType.easeOutBounce;

        if (str_ease == "easeOutCirc")
            return iTween.EaseType.easeOutCirc;

        if (str_ease == "easeOutCubic")
            return iTween.EaseType.easeOutCubic;

        if (str_ease == "easeOutElastic")
            return iTween.EaseType.easeOutElastic;

        if (str_ease == "easeOutExpo")
            return iTween.EaseType.easeOutExpo;

        if (str_ease == "easeOutQuad")
            return iTween.EaseType.easeOutQuad;

        if (str_ease == "easeOutQuart")
            return iTween.EaseType.easeOutQuart;

        if (str_ease == "easeOutQuint")
            return iTween.EaseType.easeOutQuint;

        if (str_ease == "easeOutSine")
            return iTween.EaseType.easeOutSine;

        if (str_ease == "linear")
            return iTween.EaseType.linear;

        if (str_ease == "punch")
            return iTween.EaseType.punch;

        if (str_ease == "spring")
            return iTween.EaseType.spring;

        return iTween.EaseType.easeInOutQuad;
    }
}
