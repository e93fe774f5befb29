//UI的绘制相关
using UnityEngine;

/// <summary>
/// Static helpers for immediate-mode GUI texture drawing; Initialize must run before
/// DrawReflectionTexture can find its materials, and the other draw methods need no setup.
/// </summary>
[System.Serializable]
public class UiDraw {
    [System.NonSerialized]
    private static string BLIT_SHADER_PATH;
    [System.NonSerialized]
	private static string BLEND_SHADER_PATH;
    [System.NonSerialized]
    private static string REFLECTION_MATERIAL_PATH;
    [System.NonSerialized]
    private static string REFLECTION_ALPHA_MATERIAL_PATH;
    [System.NonSerialized]
    private static Material s_BlitMaterial ;
    [System.NonSerialized]
    private static Material s_BlendMaterial ;
    [System.NonSerialized]
    private static Material mat_ReflectionMaterial;
    [System.NonSerialized]
    private static Material mat_ReflectionAlphaMaterial;
    /// <summary>
    /// One style shared by every DrawNineSlicingTexture call; each call overwrites its borders and
    /// background before drawing.
    /// </summary>
    [System.NonSerialized]
    private static GUIStyle mNiceStyle;
	
	/// <summary>
	/// Runs once before first use of the class; it only sets paths and the style, leaving materials
	/// null until Initialize.
	/// </summary>
	static UiDraw()
    {
        BLIT_SHADER_PATH = "Hidden/GUI/GUITextureBlit";
        BLEND_SHADER_PATH = "Hidden/GUI/GUITextureBlend";
        REFLECTION_MATERIAL_PATH = "UI/Materials/ReflectionMaterial";
        REFLECTION_ALPHA_MATERIAL_PATH = "UI/Materials/ReflectionAlphaMaterial";
        mNiceStyle = new GUIStyle();
		s_BlitMaterial = null;
		s_BlendMaterial = null;
	}
	
	public UiDraw(){
		
	}
	
	/// <summary>
	/// A missing shader or material is logged rather than thrown, leaving that field null.
	/// </summary>
	public static void Initialize(){ 
		//----------s_blit gui material----------
		Shader shader = Shader.Find(BLIT_SHADER_PATH);
		if(shader)
		{
			s_BlitMaterial = new Material(shader);
		}
		else
		{
			DebugLog.Error(typeof(UiDraw), ("Can not find shader:" + BLIT_SHADER_PATH));
		}

		//----------s_blend gui material----------
		shader = Shader.Find(BLEND_SHADER_PATH);
		if(shader)
		{
			s_BlendMaterial = new Material(shader);
		}
		else
		{
			DebugLog.Error(typeof(UiDraw), ("Can not find shader:" + BLEND_SHADER_PATH));
		}
        
        mat_ReflectionMaterial = ObjectLoader.LoadMaterial(REFLECTION_MATERIAL_PATH);
        if (!mat_ReflectionMaterial)
        {
            DebugLog.Error("Missing Path in " + REFLECTION_MATERIAL_PATH);
        }
        mat_ReflectionAlphaMaterial = ObjectLoader.LoadMaterial(REFLECTION_ALPHA_MATERIAL_PATH);
        if (!mat_ReflectionAlphaMaterial)
        {
            DebugLog.Error("Missing Path in " + REFLECTION_ALPHA_MATERIAL_PATH);
        }
    }
	
    public static void DrawReflectionTexture(Rect rect, Texture2D tex, NineSlicing nineSlicing, float reflectSpeed)
    {
        if (!tex || nineSlicing == null)
        {
            return;
        }
        // Graphics.DrawTexture draws immediately, so non-repaint events such as layout and input
        // are skipped.
        if (Event.current.type != EventType.Repaint)
        {
            return;
        }
        // The material is shared, so _Speed set here stays on it for every later draw with the
        // same material until changed.
        Material mat = GuiCtrl.HasAlpha(tex) ? mat_ReflectionAlphaMaterial : mat_ReflectionMaterial;
        if (!mat)
        {
            DebugLog.Error("Missing Material in DrawReflectionTexture");
            return;
        }

        mat.SetFloat("_Speed", reflectSpeed);

        // The nine-slicing margins become Graphics.DrawTexture's border arguments in left, right,
        // top, bottom order, so those pixel edges are not stretched with the rect.
        Graphics.DrawTexture(rect, tex, nineSlicing.mLeft, nineSlicing.mRight, nineSlicing.mTop, nineSlicing.mBot, mat);
    }

    public static void DrawNineSlicingTexture(Rect rect, Texture2D tex, NineSlicing nineSlicing)
    {
        if (!tex || nineSlicing == null)
        {
            return;
        }
        if (Event.current.type != EventType.Repaint)
        {
            return;
        }

        mNiceStyle.border.left = nineSlicing.mLeft;
        mNiceStyle.border.right = nineSlicing.mRight;
        mNiceStyle.border.top = nineSlicing.mTop;
        mNiceStyle.border.bottom = nineSlicing.mBot;
        mNiceStyle.normal.background = tex;
        // Drawing through a GUIStyle with these borders keeps the corners at their pixel size
        // while the edges and centre stretch; all state flags are false, so the normal background
        // is used.
        mNiceStyle.Draw(rect, string.Empty, false, false, false, false);
    }
	
	public static void Atom_DrawTextureFast(Rect position, Texture image, ScaleMode scaleMode, Material material)
    {
		if(!image){
			return;
		}
		
		Texture texture = image;
		Rect rect = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		Rect texCoords = new Rect(0.0f, 0.0f, 0.0f, 0.0f);
		// Borders stay zero, so no slicing; GUI.color tints the texture as it would for GUI
		// drawing.
		int leftBorder = 0;
		int topBorder = 0;
		int rightBorder = 0;
		int bottomBorder = 0;
		Color col = GUI.color;
		Material mat = material;
		
        // Stretching samples the whole texture into the given rect, ignoring both aspect ratios.
        if (scaleMode == ScaleMode.StretchToFill)
        {
            rect = position;
            texCoords = new Rect(0.0f, 0.0f, 1f, 1f);
			Graphics.DrawTexture(rect, texture, texCoords, leftBorder, rightBorder, topBorder, bottomBorder, col, mat);
            return;
        }

		        
		float imageWidth = (float)image.width;
        float imageHeight = (float)image.height;
        // Aspect is width over height; comparing the two decides whether the texture is cropped or
        // drawn narrower or shorter than the rect.
        float imageAspect = imageWidth / imageHeight;
		float positionAspect = position.width / position.height;
		
        switch (scaleMode)
        {
            // Example: a 200x100 image (ratio 2) in a 100x100 position (ratio 1): sampledWidth 0.5.
            // The texture coordinates become x 0.25 with width 0.5, so the middle half is sampled
            // across the full rect.
            case ScaleMode.ScaleAndCrop:
                if (!(positionAspect > imageAspect))
                {
                    float sampledWidth = positionAspect / imageAspect;
					rect = position;
					texCoords = new Rect(0.5f - sampledWidth * 0.5f, 0.0f, sampledWidth, 1f);
					Graphics.DrawTexture(rect, texture, texCoords, leftBorder, rightBorder, topBorder, bottomBorder, col, mat);
                    break;
                }
                // When the rect is wider: a 100x200 image (ratio 0.5) in a 100x100 rect gives
                // sampledHeight 0.5 and y 0.25, so the middle half vertically fills the rect.
                float sampledHeight = imageAspect / positionAspect;
				rect = position;	
				texCoords = new Rect(0.0f, (1f - sampledHeight) * 0.5f, 1f, sampledHeight);
				Graphics.DrawTexture(rect, texture, texCoords, leftBorder, rightBorder, topBorder, bottomBorder, col, mat);
                break;
            // With the same image in 100x100, drawnHeight = 0.5, so the full texture is drawn
            // into a rect 100 wide and 50 high, centred vertically.
            case ScaleMode.ScaleToFit:
                if (!(positionAspect > imageAspect))
                {
                    float drawnHeight = positionAspect / imageAspect;
					rect = new Rect(position.xMin, position.yMin + position.height * (1f - drawnHeight) * 0.5f, position.width, drawnHeight * position.height);
					texCoords = new Rect(0.0f, 0.0f, 1f, 1f);
					Graphics.DrawTexture(rect, texture, texCoords, leftBorder, rightBorder, topBorder, bottomBorder, col, mat);
                    break;
                }
                // When the rect is wider: the 100x200 image in 100x100 gives drawnWidth 0.5, so
                // the full texture is drawn 50 wide, starting 25 in from the left.
                float drawnWidth = imageAspect / positionAspect;
				rect = new Rect(position.xMin + position.width * (1f - drawnWidth) * 0.5f, position.yMin, drawnWidth * position.width, position.height);
				texCoords = new Rect(0.0f, 0.0f, 1f, 1f);
				Graphics.DrawTexture(rect, texture, texCoords, leftBorder, rightBorder, topBorder, bottomBorder, col, mat);
                break;
        }
		
	}
}
