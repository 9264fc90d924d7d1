/*
 * Builds one animated 3D model item from packed parameter arrays and puts it under MAIN_PARENT.
 * The constructor copies the arrays and rescales entries of f in place: it flips three y offsets,
 * turns four timings into seconds and makes the out-tween delay absolute. It then wraps the model
 * in a new middle_parent1 that carries position, rotation and scale, fits an invisible box
 * collider to the model's world bounds, sets material alpha, and may add a LinkButton or adjust
 * the Animation. It ends by queuing the in and out tweens with iTween, whose onstart and
 * oncomplete messages go to the Model3DItweenGmoTarget on middle_parent1 to show and hide the
 * model. Flags in f count as on only when close to 1, meaning above 0.5 and below 1.5.
 */
using UnityEngine;
using System.Collections.Generic;

public class Model3D  
{
	/// <summary>
	/// Parent that middle_parent1 is attached to; all local positions and iTween "islocal" moves
	/// are relative to it.
	/// </summary>
	public GameObject MAIN_PARENT;
    public GameObject model_3d;
	/// <summary>
	/// Created per item and named with num; it holds the model, receives the position, the 270
	/// degree X rotation and the uniform scale, and is the object both iTween moves drive.
	/// </summary>
	public GameObject middle_parent1;
    /// <summary>
    /// Cube whose MeshRenderer is removed, leaving only its collider sized to the model's bounds;
    /// the LinkButton, when added, lives on it.
    /// </summary>
    GameObject model_3d_box_collider;
    public int num;
    /// <summary>
    /// X, Y, Z are the base local position that every start and target offset is added to; W also
    /// sets the scale and the move-in and move-out x shifts.
    /// </summary>
    public float X, Y, Z, W, H;
    int z;
    /// <summary>
    /// s[0] and s[1] name the in and out ease types, s[2] is the link text, s[3] and s[4] are comma
    /// lists of link positions, and s[5] and s[6] are comma lists of menu entries.
    /// </summary>
    List<string> s = new List<string>();
    /// <summary>
    /// texture[0] is the model's texture and texture[1] to texture[6] feed the menu, so at least
    /// seven entries are needed.
    /// </summary>
    List<Texture2D> texture = new List<Texture2D>();
    /// <summary>
    /// Indices read here: f[4] to f[9] are position offsets, f[10] a rotation, f[11] to f[16]
    /// on/off flags, f[17] to f[20] timings, f[44] and f[45] animation flags; f[21], f[22] and
    /// f[39] to f[43] go to LinkButton.
    /// </summary>
    List<float> f = new List<float>();
    List<int> iii = new List<int>();
	float sheet_width_unit;
    Vector2 WH_trackable;

    public Model3D(int _num, float _X, float _Y, float _Z, float _W, float _H, int _z, 
                GameObject _model_3d, 
                Texture2D[] _texture, 
                float[] _f, 
                string[] _s, 
                int[] _i, GameObject _parent, float _sheet_width_unit, Vector2 _WH_trackable, string _original_3d_model_name)
    {
        num = _num;
		
        X = _X; Y = _Y; Z = _Z; W = _W; H = _H;
        z = _z + 1;
        // The arrays are copied into lists, so the in-place edits to f and s below leave the
        // caller's arrays untouched.
        s.AddRange(_s);
        model_3d = _model_3d;
        texture.AddRange(_texture);
        f.AddRange(_f);
        iii.AddRange(_i);
		MAIN_PARENT = _parent;
		sheet_width_unit = _sheet_width_unit;
		WH_trackable = _WH_trackable;
        
    	// Each comma entry is parsed on its own; an entry that fails to parse stays 0, so
    	// "1.5,abc" yields {1.5, 0}.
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
        // Always six slots, filled from texture[1] to texture[6]; with fewer than seven textures
        // the list indexer throws ArgumentOutOfRangeException.
        Texture2D[] MenuTexture = new Texture2D[6];
        for (int i = 0; i < MenuTexture.Length; i++)//six elements at most
        {
             MenuTexture[i] = texture[i+1];
        }
		
		 
        // The start, in-target and out-target y offsets are negated before use, so f[5] = 2 with Y
        // = 0 places the item at local y -2.
        f[5]= f[5] * (-1);f[7] = f[7] *(-1); f[9] = f[9] *(-1);
		
		// Delays and durations are divided by 1000 here, so 500 becomes 0.5, which iTween reads as
		// seconds.
		f[17] = f[17] /1000f ;
    	f[18] = f[18] /1000f ;
    	f[19] = f[19] /1000f ;
    	f[20] = f[20] /1000f ;
		
        // The out-tween delay becomes absolute from construction: delay 0.5, duration 1.0 and out
        // delay 2.0 give 3.5, so the out-tween begins only after the in-tween has ended plus its
        // own wait.
        f[19] = f[19] + f[17] + f[18];

		// The true argument includes inactive children; every renderer and collider is switched on
		// first, before the move-in case below may hide them again.
		Renderer[]  model_3d_renders =model_3d.GetComponentsInChildren<Renderer>(true);
		Collider[]  model_3d_colliders =model_3d.GetComponentsInChildren<Collider>(true);
		
		foreach (Renderer model_3d_render1 in model_3d_renders) {
			model_3d_render1.enabled = true;
		}
		foreach (Collider model_3d_collider1 in model_3d_colliders) {
			model_3d_collider1.enabled = true;
		}
		
	    // Made at the world origin with an identity transform before the model is attached, so the
	    // model's pose relative to it equals its previous world pose.
	    middle_parent1 = new GameObject("model_3D_parent_"+num.ToString());
        middle_parent1.transform.position = new Vector3(0, 0, 0);
   	 	model_3d.name = "model3D_"+num.ToString();
		
		model_3d.transform.parent = middle_parent1.transform;

        middle_parent1.transform.parent = MAIN_PARENT.transform;
		
		// With moving effect and move-in both on, the item starts shifted by 1.6 times W in x (X =
		// 0, W = 2 gives 3.2), and every renderer and collider under it is switched off until
		// iTween's onstart message reaches MovingStarted.
		if(f[11] >.5 && f[11] < 1.5 && f[13] >.5 && f[13] < 1.5)
        {
				middle_parent1.transform.localPosition = new Vector3(X + 1.6f*W, Y + f[5], Z);
				
		  		Renderer[]  middle_parent1_renders =middle_parent1.GetComponentsInChildren<Renderer>(true);
				Collider[]  middle_parent1_colliders =middle_parent1.GetComponentsInChildren<Collider>(true);
				foreach (Renderer middle_parent1_render1 in middle_parent1_renders) {
					middle_parent1_render1.enabled = false;
				}
				foreach (Collider middle_parent1_collider1 in middle_parent1_colliders) {
					middle_parent1_collider1.enabled = false;
				}
		  }
		  else
			 {
           	// Without a move-in the item starts at its place.
           	middle_parent1.transform.localPosition = new Vector3(X + f[4],Y + f[5], Z);
        	}
		
		
        middle_parent1.transform.Rotate(270f,0f,0f);//rotate around X pointing upward to tracker Oz axis
        // Spins the model about its own z axis by f[10] degrees, inside the middle parent's
        // rotation.
        model_3d.transform.Rotate(0f,0f,f[10]);
        // Uniform scale of W times 100 over sheet_width_unit: W = 2 with sheet_width_unit = 50
        // gives 4 on each axis.
        middle_parent1.transform.localScale = new Vector3(W*(100f/sheet_width_unit), W*(100f/sheet_width_unit), W*(100f/sheet_width_unit));

		/***************************** get object max and min x , y, z********************************/
		float gmo_minX = 0f;
    	float gmo_maxX = 0f;
		float gmo_minY = 0f;
    	float gmo_maxY = 0f;
		float gmo_minZ = 0f;
    	float gmo_maxZ = 0f;
		
    	float gmo_X_lenghth;
		float gmo_Y_lenghth;
		float gmo_Z_lenghth;
		
		// Bounds are read after position, rotation and scale are set, since Renderer.bounds is a
		// world-space box; the collider built from them therefore matches the placed model. With
		// no children the model itself must carry a Renderer.
		if(model_3d.transform.childCount ==0)//only one mesh
		{
			Bounds bounds = model_3d.gameObject.renderer.bounds;
  			gmo_minX = bounds.center.x - bounds.extents.x; 
    		gmo_maxX = bounds.center.x + bounds.extents.x; 
			gmo_minY = bounds.center.y - bounds.extents.y; 
    		gmo_maxY = bounds.center.y + bounds.extents.y; 
			gmo_minZ = bounds.center.z - bounds.extents.z; 
    		gmo_maxZ = bounds.center.z + bounds.extents.z; 
		}
		else{//more than one mesh, scan all
			// Only direct children are scanned and each must have a Renderer; the first seeds the
			// limits and later ones widen them, so x ranges [0,2] and [1,5] give minX 0 and maxX
			// 5.
			for(int i=0; i< model_3d.transform.childCount; i++)
			   {
					Bounds bounds = model_3d.transform.GetChild(i).gameObject.renderer.bounds;
					if(i ==0)
			        {
						gmo_minX = bounds.center.x - bounds.extents.x; 
			    		gmo_maxX = bounds.center.x + bounds.extents.x; 
						gmo_minY = bounds.center.y - bounds.extents.y; 
			    		gmo_maxY = bounds.center.y + bounds.extents.y; 
						gmo_minZ = bounds.center.z - bounds.extents.z; 
			    		gmo_maxZ = bounds.center.z + bounds.extents.z; 
					}
					else{
					if(bounds.center.x - bounds.extents.x < gmo_minX) { gmo_minX = bounds.center.x - bounds.extents.x; }
		    		if(bounds.center.x + bounds.extents.x > gmo_maxX) { gmo_maxX = bounds.center.x + bounds.extents.x; }
					if(bounds.center.y - bounds.extents.y < gmo_minY) { gmo_minY = bounds.center.y - bounds.extents.y; }
		    		if(bounds.center.y + bounds.extents.y > gmo_maxY) { gmo_maxY = bounds.center.y + bounds.extents.y; }
					if(bounds.center.z - bounds.extents.z < gmo_minZ) { gmo_minZ = bounds.center.z - bounds.extents.z; }
		    		if(bounds.center.z + bounds.extents.z > gmo_maxZ) { gmo_maxZ = bounds.center.z + bounds.extents.z; }  
					}
			   }
        }
		
		Debug.Log(" ----------------------------  minX "+gmo_minX + " maxX "+gmo_maxX+ " minY "+gmo_minY + " maxY "+gmo_maxY+ " minZ "+gmo_minZ + " maxZ "+gmo_maxZ);
		
		// Lengths come from axis-aligned world bounds, so a rotated model gets a box enclosing its
		// whole rotated shape rather than a tight fit.
		gmo_X_lenghth = gmo_maxX -gmo_minX;
		gmo_Y_lenghth = gmo_maxY -gmo_minY;
		gmo_Z_lenghth = gmo_maxZ -gmo_minZ;
		
		 // CreatePrimitive supplies a MeshRenderer and a BoxCollider; removing the renderer leaves
		 // an invisible unit cube collider, which the scale below stretches to the bounds.
		 // Object.Destroy takes effect at the end of the frame.
		 model_3d_box_collider = GameObject.CreatePrimitive(PrimitiveType.Cube);
		 model_3d_box_collider.name = "model_3d_box_collider_"+num.ToString();
         Object.Destroy(model_3d_box_collider.GetComponent<MeshRenderer>());
    	 // Center of the bounds: minX 0 with length 4 gives x 2; it is set in world space because
    	 // the cube has no parent yet.
    	 model_3d_box_collider.transform.position = new Vector3((gmo_minX +gmo_X_lenghth /2f),(gmo_minY +gmo_Y_lenghth /2f),(gmo_minZ +gmo_Z_lenghth /2f));
	     Debug.Log("ZBound: "+gmo_Z_lenghth);
		 
		 model_3d_box_collider.transform.localScale = new Vector3(gmo_X_lenghth,gmo_Y_lenghth,gmo_Z_lenghth);
	
	/*******************************************************************************/
		
		if(model_3d.transform.childCount ==0)//only one mesh
		{
			Debug.Log("     *********************    in Model 3D texture[0]==null: " + (texture[0] ==null));
			if(texture[0] != null)
			{
	       		model_3d.renderer.material.shader = Shader.Find ("Diffuse");
            	model_3d.renderer.material.color = new Color(1, 1, 1, 1); 
				model_3d.renderer.material.mainTexture = texture[0];
			}
			// renderer.material gives this object its own material instance. Alpha is forced to 1,
			// or to 0 when fade-in is on under the moving effect, so FadeTo in tween_1 starts from
			// transparent.
			Color  temp_color = model_3d.renderer.material.color;
            model_3d.renderer.material.color = new Color(
                                        temp_color.r,
        								temp_color.g,
        								temp_color.b,
                                        1);
            
            // Moving effect f[11] and fade-in f[15] both on gives alpha 0, matching the FadeTo to
            // 1 in tween_1.
            if(f[11] >.5 && f[11] < 1.5 && f[15] >.5 && f[15] < 1.5)//Final Alpha opacity
            {
                    model_3d.renderer.material.color = new Color(
                                                temp_color.r,
                								temp_color.g,
                								temp_color.b,
                                                0);
            }
			
			
		}
		else{//more than one mesh
			
			Debug.Log("     *********************    in Model 3D texture[0]==null: " + (texture[0] ==null));
			// Same treatment as the single-mesh branch for every direct child; grandchildren keep
			// their materials, and each child needs a Renderer.
			foreach(Transform child in model_3d.transform)
			{
				if(texture[0] != null)
				{
		       		child.renderer.material.shader = Shader.Find ("Diffuse");
	            	child.renderer.material.color = new Color(1, 1, 1, 1); 
					child.renderer.material.mainTexture = texture[0];
				}
				
			
			Color  temp_color = child.renderer.material.color;
            child.renderer.material.color = new Color(
                                        temp_color.r,
        								temp_color.g,
        								temp_color.b,
                                        1);
            
            if(f[11] >.5 && f[11] < 1.5 && f[15] >.5 && f[15] < 1.5)//Final Alpha opacity
            {
                    child.renderer.material.color = new Color(
                                                temp_color.r,
                								temp_color.g,
                								temp_color.b,
                                                0);
            }
				
            
			}
		}

	/********************************   add Linkbutton...  ****************************************/
		  if (f[21] > -0.5 && f[21] <.5 && (s[2] == string.Empty || s[2]==" "))
            {
            
            } 
            else{
       
            // Added to the box collider object, so the LinkButton sits on the collider fitted to
            // the model.
            LinkButton tempLinkButton = model_3d_box_collider.AddComponent<LinkButton>();
            //reshape link
            if(s[2] == string.Empty || s[2]==" ")
            {
                // Reached only when f[21] alone triggered the button; s[2] then gets "Nand"
                // appended, giving "Nand" or " Nand".
                s[2] += "Nand";    
            }
			tempLinkButton.org_model_3d_name = _original_3d_model_name;
			
            tempLinkButton.model_3d_texture = texture[0];//save the texture for hightlight later
            float[] tempArr = new float[] {f[40],f[41],f[42],f[43]};   //left right in, out
            // Passes the collider object, the parsed link positions and the menu lists, with s[2]
            // as it stands after the append above.
            tempLinkButton.SetParameter(f[21], 
                                        s[2], 
                                        MenuTexture, 
                                        f[22],
                                        model_3d_box_collider,
                                        tempArr,f[39],
                                        linkPositionX,
                                        linkPositionY,
                                        MenuElementSubAction,
                                        MenuElement);
            }

        /***************************** Interactive   default  animation 0  finished *****/
			if(f[45] > -.5f && f[45] < .5f){
				
				Animation model_3d_animation = model_3d.gameObject.GetComponent("Animation") as Animation;
				if (model_3d_animation != null)
				{
					model_3d_animation.enabled = false;
				}
			}

        /***************************** Interactive  loop or once animation 0  finished*****/
			if(f[44] > 0.5f && f[44] < 1.5f)
			{
            
                Animation model_3d_animation = model_3d.gameObject.GetComponent("Animation") as Animation;
				if (model_3d_animation != null)
				{
					model_3d_animation.wrapMode = WrapMode.Loop;
				}
            }
        
        /***************************/

        middle_parent1.AddComponent<Model3DItweenGmoTarget>();

        // Both tweens are queued now; their delays, f[17] and the already summed f[19], make them
        // run one after the other.
        tween_1();
        tween_2();
        // Parented last, so the child counts above see the model's own meshes only.
        model_3d_box_collider.transform.parent = model_3d.transform;//child of model_3d
    }

    /// <summary>
    /// Starts the in-animation when f[11] is on: an optional move from the start position and an
    /// optional fade to full alpha, both with delay f[17], time f[18] and ease s[0].
    /// </summary>
    public void tween_1()
    {
        if (f[11] > .5f && f[11] < 1.5f) // Moving effect
        {
            if (f[13] > .5f && f[13] < 1.5f)
            {
				// Moves middle_parent1 in local space to X + f[6], Y + f[7], keeping z; its
				// onstart message re-enables the renderers and colliders hidden in the
				// constructor.
				iTween.MoveTo(middle_parent1, iTween.Hash(
                                                        "islocal",true,
                                                        "x", X + f[6],
                                                        "y", Y + f[7],
                                                        "delay", f[17],
                                                        "time", f[18],
                                                        "easetype", TranslateEase(s[0]),
														"onstart", "MovingStarted",
														"onstarttarget", middle_parent1
														));
            }
            if (f[15] > .5f && f[15] < 1.5f) // Final Alpha opacity
            {
				// A single mesh fades as a whole; otherwise each direct child gets its own FadeTo
				// with the same timing.
				if(model_3d.transform.childCount ==0)
					
				{
	                    iTween.FadeTo(model_3d, iTween.Hash("alpha",1, 
	                                                        "delay", f[17],
	                                                        "time", f[18], 
	                                                        "easetype", TranslateEase(s[0])
															));
				}
			 	else
          		{
  			    foreach(Transform child in model_3d.transform) 
  			    {
					
	                  	iTween.FadeTo(child.gameObject, iTween.Hash("alpha",1, 
	                                                        "delay", f[17],
	                                                        "time", f[18], 
	                                                        "easetype", TranslateEase(s[0])
															));
  				  }
  			  }
            }
        }
    }

    /// <summary>
    /// Starts the out-animation when f[12] is on, with delay f[19], time f[20] and ease s[1]; the
    /// move and each fade all send MovingFinished to middle_parent1 on completion, so that hide can
    /// arrive more than once.
    /// </summary>
    public void tween_2()
    {
        if (f[12] > .5f && f[12] < 1.5f)
        {
            if (f[14] > .5f && f[14] < 1.5f)
            {
                // Target x is X + f[8] shifted left by 0.6 times W: X = 0, f[8] = 1, W = 2 gives
                // -0.2.
                iTween.MoveTo(middle_parent1, iTween.Hash(
                                                        "islocal",true,
                                                        "x", X + f[8] + -0.6f * W,
                                                        "y", Y + f[9],
                                                        "delay", f[19],
                                                        "time", f[20], 
                                                        "easetype", TranslateEase(s[1]),
                                                        "oncomplete", "MovingFinished",
                                                        "oncompletetarget", middle_parent1
														));
            }
            if (f[16] > .5f && f[16] < 1.5f) // Final Alpha opacity
            {
				if(model_3d.transform.childCount ==0)
				{
	                // Fades alpha to 0, the reverse of tween_1.
	                iTween.FadeTo(model_3d, iTween.Hash("alpha",0, 
	                                                    "delay", f[19],
	                                                    "time", f[20], 
	                                                    "easetype", TranslateEase(s[1]), 
	                                                    "oncomplete", "MovingFinished",
	                                                    "oncompletetarget", middle_parent1
														));
				}
				else{
				foreach(Transform child in model_3d.transform) 
			    {
	                iTween.FadeTo(child.gameObject, iTween.Hash("alpha",0, 
	                                                    "delay", f[19],
	                                                    "time", f[20], 
	                                                    "easetype", TranslateEase(s[1]), 
	                                                    "oncomplete", "MovingFinished",
	                                                    "oncompletetarget", middle_parent1
														));
			    }
				}
            }
        }
    }

    /// <summary>
    /// Destroys model_3d and, with it, all of its children.
    /// </summary>
    void MovingFinished()
    {
        Object.Destroy(model_3d);
    }

    /// <summary>
    /// Exact, case-sensitive match on iTween ease names; any other string, including empty or null,
    /// falls back to easeInOutQuad, so "EaseInQuad" returns easeInOutQuad.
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
