/*
 * A static loader with three caches: hidden template objects taken from a scene's root "PreLoad"
 * object, prefabs loaded from Resources, and UI prefabs from the static UI folders. Initialize
 * must run first. It creates a parent that survives scene loads, reads the per-category CSV lists
 * of paths, and loads the static UI prefabs. PreLoadStatic then moves the scene's preload children
 * under that parent, keyed by a lowercased path, hides them and destroys the scene copy.
 * LoadGameObject clones a matching template or falls back to a cached Resources prefab.
 * ShowPreLoad and HidePreLoad briefly activate the templates the CSV lists name, then put them
 * back.
 */
using System.Collections.Generic;
using UnityEngine;

public sealed class ObjectLoader  {


    #region CommonPreLoad

    /// <summary>
    /// Each value below Max indexes mShowPreObjectList and names one CSV file read by
    /// LoadShowTable. Max is only the count, so a new category goes before Max and needs its own
    /// config/ShowPreload/&lt;Name&gt;.csv.
    /// </summary>
    public enum EShowType
    {
        Common,
        Speed,
        Prop,
        Max,
    }

    /// <summary>
    /// PreLoadStatic looks this name up with a leading slash, so only a top-level scene object of
    /// this name matches.
    /// </summary>
    private const string PRELOAD_OBJECT_NAME = "PreLoad";
    private const string PL_EFFECT_NODE = "Effect";
    private const string EFF_OBJECT_CRAFT = "Craft";
    private const string EFF_OBJECT_PROP = "Prop";
    private const string EFF_OBJECT_TASK = "Task";
    private const string EFF_OBJECT_RACE = "Race";
    private const string UI_NODE = "Ui";
    private const string ITEM_NODE = "Item";

    private const string CAR_EFFECT_NODE = "CarEffect";

    private const string PL_CRAFT_NODE = "Craft";
    private const string PL_PET_NODE = "Pet";
    private const string PL_CHARACTER_NODE = "Character";
    private const string PL_ITEMS_NODE = "Items";

    // 常用模型的资源路径
    private const string CRAFT_PATH = "Craft/";
    private const string PET_PATH = "Pet/";
    private const string CHARACTER_PATH = "Character/";
    private const string ITEMS_PATH = "Items/";

    private const string PL_UITEXTURE_NODE = "UiTexture";
    private const string RESOURCE_PATH_UIPAGE = "UiPage";
    private const string RESOURCE_PATH_UIPAGE_STATIC = "UiPageStatic";
    private const string RESOURCE_PATH_UIMENU = "UiMenu";
    private const string RESOURCE_PATH_UIMENU_STATIC = "UiMenuStatic";
    private const string RESOURCE_PATH_UITIPS = "UiTips";
    private const string RESOURCE_PATH_UITIPS_STATIC = "UiTipsStatic";

    private const string PRELOAD_PARENT_OBJECT_NAME = "Sys_PreLoad";

    /// <summary>
    /// Set once PreLoadStatic has taken a PreLoad object. After that, any PreLoad object found in a
    /// later scene is only destroyed, so the first set of templates lasts for the rest of the run.
    /// </summary>
    private static bool mLoaded = false;
    private static GameObject mPreLoadParent = null;
    /// <summary>
    /// One list of resource paths per EShowType, filled by LoadShowTable. The entries are null
    /// until Initialize runs, so AddShowObject cannot index them before then.
    /// </summary>
    private static List<string>[] mShowPreObjectList = new List<string>[(int)EShowType.Max];
    /// <summary>
    /// Template transforms keyed by lowercased category prefix plus child name. They live under
    /// mPreLoadParent and stay inactive except while ShowPreLoad shows them.
    /// </summary>
    private static Dictionary<string, Transform> mPreLoadLibMap = new Dictionary<string, Transform>();
    /// <summary>
    /// The local position each template had inside the PreLoad object, recorded at the same time as
    /// its mPreLoadLibMap entry so that HidePreLoad can put it back after ShowPreLoad moves it.
    /// </summary>
    private static Dictionary<string, Vector3> mPreLoadLibPos = new Dictionary<string, Vector3>();
    private static Dictionary<string, Texture2D> mPreLoadTexMap = new Dictionary<string, Texture2D>();
    /// <summary>
    /// Key prefixes that PushChildToPreLoad joins to a child's name and lowercases. For example,
    /// "Effect/Prop/" and a child named "A" give the key "effect/prop/a".
    /// </summary>
    private static string mUiPath = "Ui/";
    private static string mItemPath = "Item/";
    private static string mCarEffectPath = "CarEffect/";
    private static string mEffectCraftPath = "Effect/Craft/";
    private static string mEffectPropPath = "Effect/Prop/";
    private static string mEffectTaskPath = "Effect/Task/";
    private static string mEffectRacePath = "Effect/Race/";
    private static string mEffectScreenPath = "Effect/Screen/";
    /// <summary>
    /// Paths that ShowPreLoad appends for the bits it is given and that HidePreLoad walks. Only
    /// UnLoad empties it, so each ShowPreLoad call adds its entries again on top of earlier ones.
    /// </summary>
    private static List<string> mPreLoadResourcePath = new List<string>();

    /// <summary>
    /// 运行时，当前动态加载的物体Cache
    /// </summary>
    private static Dictionary<string, UnityEngine.Object> mRuntimeLoadGameObject = new Dictionary<string, UnityEngine.Object>();
    /// <summary>
    /// 运行时，当前Ui页面Cache
    /// </summary>
    private static Dictionary<string, UnityEngine.Object> mUiPageList = new Dictionary<string, UnityEngine.Object>();
    /// <summary>
    /// Prefabs from the UiPageStatic folder, keyed by asset name with case kept. The private
    /// LoadUiPage fills it and LoadUiPageStatic clones from it.
    /// </summary>
    private static Dictionary<string, UnityEngine.Object> mUiPageStaticList = new Dictionary<string, UnityEngine.Object>();
    /// <summary>
    /// 运行时，当前菜单Ui页面Cache
    /// </summary>
    private static Dictionary<string, UnityEngine.Object> mUiMenuList = new Dictionary<string, UnityEngine.Object>();
    /// <summary>
    /// Same as mUiPageStaticList, but for the UiMenuStatic folder; it serves LoadUiMenuStatic.
    /// </summary>
    private static Dictionary<string, UnityEngine.Object> mUiMenuStaticList = new Dictionary<string, UnityEngine.Object>();
    /// <summary>
    /// 运行时，当前Tips UI页面集合
    /// </summary>
    private static Dictionary<string, UnityEngine.Object> mUiTipsList = new Dictionary<string, UnityEngine.Object>();
    /// <summary>
    /// Same as mUiPageStaticList, but for the UiTipsStatic folder; it serves LoadUiTipsStatic.
    /// </summary>
    private static Dictionary<string, UnityEngine.Object> mUiTipsStaticList = new Dictionary<string, UnityEngine.Object>();

    /// <summary>
    /// Must run once before PreLoadStatic, ShowPreLoad or the static UI loaders. A second call
    /// would add the same UI names again, and Dictionary.Add throws on a duplicate key.
    /// </summary>
    public static void Initialize()
    {
        // 预加载物体的父对象[Vector3.one,Quaternion.identity]
        mPreLoadParent = new GameObject(PRELOAD_PARENT_OBJECT_NAME);
        mPreLoadParent.transform.position = Vector3.zero;
        // Templates are later moved under this parent, so keeping it across scene loads keeps them
        // alive after the PreLoad object and its scene are gone.
        Object.DontDestroyOnLoad(mPreLoadParent);

        // 加载预 Load 的物体显示配置表
        LoadShowTable();

        // 加载所有Ui页面
        LoadUiPage();
    }

    /// <summary>
    /// For each category below Max, reads one CSV file and stores the first string of every row.
    /// For index 1 the file is "config/ShowPreload/Speed.csv".
    /// </summary>
    static private void LoadShowTable()
    {
        //初始化数组
        int i = 0;
        // Enum.GetNames orders names by value, and Common, Speed and Prop are 0, 1 and 2, so
        // showType[i] names the file for index i.
        string[] showType = System.Enum.GetNames(typeof(EShowType));
        for (i = 0; i < (int)EShowType.Max; i++)
        {
            mShowPreObjectList[i] = new List<string>();
            string strPath = "config/ShowPreload/" + showType[i] + ".csv";
            Csv csv = new Csv(strPath);
            // Only the first column of each row is read; ReadString takes it and NextLine moves to
            // the next row until CanRead fails.
            while (csv.CanRead())
            {
                mShowPreObjectList[i].Add(csv.ReadString());
                csv.NextLine();
            }
            csv.Close();
        }
    }

    /// <summary>
    /// The private overload, which takes no arguments; it differs from the public
    /// LoadUiPage(string), which asks UiPathManager for a page by name.
    /// </summary>
    static private void LoadUiPage()
    {
        int i = 0;
        Object[] objList = null;

        // 加载静态Ui资源
        objList = Resources.LoadAll(RESOURCE_PATH_UIPAGE_STATIC, typeof(GameObject));
        // When a folder has no GameObjects the array is empty and that cache stays empty; the
        // static loaders then return null for every name.
        if (objList != null && objList.Length > 0)
        {
            for (i = 0; i < objList.Length; ++i)
            {
                // Keys are asset names, so two prefabs with the same name in one folder make Add
                // throw and stop Initialize.
                mUiPageStaticList.Add(objList[i].name, objList[i]);
            }
        }

        objList = Resources.LoadAll(RESOURCE_PATH_UIMENU_STATIC, typeof(GameObject));
        if (objList != null && objList.Length > 0)
        {
            for (i = 0; i < objList.Length; ++i)
            {
                mUiMenuStaticList.Add(objList[i].name, objList[i]);
            }
        }

        objList = Resources.LoadAll(RESOURCE_PATH_UITIPS_STATIC, typeof(GameObject));
        if (objList != null && objList.Length > 0)
        {
            for (i = 0; i < objList.Length; ++i)
            {
                mUiTipsStaticList.Add(objList[i].name, objList[i]);
            }
        }
    }

    /// <summary>
    /// Takes the children of the scene's top-level PreLoad object into the template map, moves them
    /// under the persistent parent, collects preload textures, and then destroys the PreLoad
    /// object. If no such object exists, nothing changes.
    /// </summary>
    static public void PreLoadStatic()
    {
        GameObject preLoadObj = GameObject.Find("/" + PRELOAD_OBJECT_NAME);
        if (preLoadObj == null)
            return;

        //预加载过不需要再加载了，直接返回.
        if( mLoaded )
        {
            // The templates from the first run are still held, so a later scene's PreLoad copy is
            // removed and not harvested a second time.
            GameObject.DestroyImmediate(preLoadObj);
            return;
        }
  
        Transform tmpTransform = null;

        // Effect children are grouped one level deeper than the other categories, under Craft,
        // Prop, Task and Race sub-nodes, each with its own "Effect/..." prefix.
        Transform effect = preLoadObj.transform.FindChild(PL_EFFECT_NODE);
        if (effect != null)
        {
            tmpTransform = effect.FindChild(EFF_OBJECT_CRAFT);
            if (tmpTransform)
                PushChildToPreLoad(tmpTransform, mEffectCraftPath);

            tmpTransform = effect.FindChild(EFF_OBJECT_PROP);
            if( tmpTransform )
                PushChildToPreLoad( tmpTransform, mEffectPropPath );

            tmpTransform = effect.FindChild(EFF_OBJECT_TASK);
            if( tmpTransform )
                PushChildToPreLoad( tmpTransform, mEffectTaskPath );

            tmpTransform = effect.FindChild(EFF_OBJECT_RACE);
            if( tmpTransform )
                PushChildToPreLoad( tmpTransform, mEffectRacePath );
        }

        // Preload ui
        Transform uiRoot = preLoadObj.transform.FindChild( UI_NODE );
        if( uiRoot != null )
        {
            PushChildToPreLoad( uiRoot, mUiPath );
        }

        // Preload Item
        Transform itemRoot = preLoadObj.transform.FindChild( ITEM_NODE );
        if( itemRoot != null )
        {
            PushChildToPreLoad( itemRoot, mItemPath );
        }

        //Preload Car Effect
        Transform carEffect = preLoadObj.transform.FindChild(CAR_EFFECT_NODE);
        if (carEffect != null)
        {
            PushChildToPreLoad(carEffect, mCarEffectPath);
        }

        Transform crafts = preLoadObj.transform.FindChild(PL_CRAFT_NODE);
        if (crafts != null)
        {
            PushChildToPreLoad(crafts, CRAFT_PATH);
        }
        Transform pet = preLoadObj.transform.FindChild(PL_PET_NODE);
        if (pet != null)
        {
            PushChildToPreLoad(pet, PET_PATH);
        }
        Transform character = preLoadObj.transform.FindChild(PL_CHARACTER_NODE);
        if (character != null)
        {
            PushChildToPreLoad(character, CHARACTER_PATH);
        }
        Transform item = preLoadObj.transform.FindChild(PL_ITEMS_NODE);
        if (item != null)
        {
            PushChildToPreLoad(item, ITEMS_PATH);
        }
        
        //隐藏所有预加载的模型并把所有预加载模型都挂接到preloadparent之下
        foreach (Transform each in mPreLoadLibMap.Values)
        {
            each.parent = mPreLoadParent.transform;
            // Templates stay hidden until ShowPreLoad or LoadGameObject needs them; LoadGameObject
            // activates only its clone, never the template.
            each.gameObject.SetActiveRecursively(false);
        }

        //加载UI图片
        Transform pageTransorm = preLoadObj.transform.FindChild(PL_UITEXTURE_NODE);
        if( pageTransorm != null )
        {
            // Each TexturePreLoader below the UiTexture node supplies path and texture pairs.
            // LoadTexture2D and LoadTexture check these first, before Resources.
            TexturePreLoader[] texLoader = pageTransorm.GetComponentsInChildren<TexturePreLoader>();
            if (texLoader != null)
            {
                for (int i = 0; i < texLoader.Length; i++)
                {
                    List<TextureLoaderInfo> texTransList = texLoader[i].GetTextures();
                    if (texTransList != null)
                    {
                        for (int j = 0; j < texTransList.Count; j++)
                        {
                            TextureLoaderInfo info = texTransList[j];
                            // Two TextureLoaderInfo entries with the same mPath make Add throw,
                            // which stops PreLoadStatic before mLoaded is set.
                            mPreLoadTexMap.Add( info.mPath , info.mTexture);
                        }
                    }
                }
            }
        }

        // Set before the destroy, so a later call that finds another PreLoad object takes the
        // early-exit branch.
        mLoaded = true;

        // 释放这个Object
        GameObject.DestroyImmediate( preLoadObj );
    }
    /// <summary>
    /// 把Unity编辑器中PreLoad的物体递归放入
    /// </summary>
    /// <param name="parent"> parent节点 </param> 
    /// <param name="path"> 资源节点路径 </param> 
    static public void PushChildToPreLoad( Transform parent ,string path)
    {
        string key = null;
        // Iterating a Transform visits only its direct children, so a child's own children move
        // with it and get no keys of their own.
        foreach(Transform t in parent)
        {
            key = path + t.name;
            key = key.ToLower();
            // The first child stored under a key wins. A later duplicate is skipped, stays inside
            // the PreLoad object and is destroyed with it.
            if (mPreLoadLibMap.ContainsKey(key))
            {
                continue;
            }

            // 加入预加载队列，物体名字不变
            mPreLoadLibMap.Add(key , t);
            // 位置
            mPreLoadLibPos.Add(key , t.localPosition );
        }
    }
    /// <summary>
    /// 显示预加载的物体
    /// </summary>
    /// <param name="pos"> 要显示的位置 </param> 
    /// <param name="preLoadType"> 要显示的物体类型 </param> 
    static public void ShowPreLoad(Vector3 pos , int preLoadType)
    {
        // preLoadType is a bit mask tested against each EPreLoadType flag. If it holds both the
        // Common and Prop bits, the Common list and then the Prop list are appended to
        // mPreLoadResourcePath.
        AddShowObject( preLoadType , EPreLoadType.Common , EShowType.Common );
        AddShowObject( preLoadType , EPreLoadType.Speed , EShowType.Speed );
        AddShowObject( preLoadType , EPreLoadType.Prop , EShowType.Prop );

        string key;
        // Walks every path collected so far, including those from earlier calls not yet cleared by
        // UnLoad, and skips any path that has no template.
        for (int i = 0; i < mPreLoadResourcePath.Count; i++)
        {
            key = mPreLoadResourcePath[i];
            key = key.ToLower();
            if (mPreLoadLibMap.ContainsKey( key ))
            {
                Transform t = mPreLoadLibMap[key];
                // Only localPosition is set; the template's parent, mPreLoadParent, was placed at
                // the origin in Initialize.
                t.localPosition = pos;
                t.gameObject.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// Appends a category's CSV paths when its flag bit is present in curType. Duplicate paths are
    /// kept, and ShowPreLoad and HidePreLoad simply visit them more than once.
    /// </summary>
    static private void AddShowObject( int curType  , EPreLoadType loadType , EShowType showType )
    {
        int loadingType = (int)loadType;
        // For example, with curType 5 and a flag of 4, 5 & 4 is 4, so the list is added; with a
        // flag of 2, 5 & 2 is 0 and the method returns.
        if ((curType & loadingType) == 0)
            return;
        if (mShowPreObjectList[(int)showType].Count > 0)
            mPreLoadResourcePath.AddRange(mShowPreObjectList[(int)showType]);
    }
    /// <summary>
    /// 隐藏预加载的物体
    /// </summary>
    static public void HidePreLoad()
    {
        string key;
        // Uses the same path list as ShowPreLoad. Calling UnLoad first would empty it, and the
        // shown templates would then stay where they are and remain active.
        for( int i = 0 ; i < mPreLoadResourcePath.Count ; i++)
        {
            key = mPreLoadResourcePath[i];
            key = key.ToLower();
            if (mPreLoadLibMap.ContainsKey(key) && mPreLoadLibPos.ContainsKey(key))
            {
                Vector3 restorePos = mPreLoadLibPos[key];
                Transform t = mPreLoadLibMap[key];
                t.localPosition = restorePos;
                t.gameObject.SetActiveRecursively(false);
            }
        }
    }

    static public void UnLoad()
    {
        // Drops the collected paths without touching the templates, so call HidePreLoad first if
        // they are showing.
        mPreLoadResourcePath.Clear();
    }

    #endregion


    /// <summary>
    /// Returns a fresh Instantiate copy of the material asset, so changing it leaves the shared
    /// asset alone. Returns null for a null or empty path or a missing asset.
    /// </summary>
    static public Material LoadMaterial(string path)
    {
        if( string.IsNullOrEmpty( path) )
            return null;

        return InternalLoadMaterial( path );
    }

    static private Material InternalLoadMaterial(string path)
    {
        if (string.IsNullOrEmpty(path))
            return null;

        Material material = Resources.Load(path, typeof(Material)) as Material;
        // The check uses UnityEngine.Object's bool conversion, which is false for a missing asset.
        return material ? Object.Instantiate( material) as Material : null;
    }
    /// <summary>
    /// 加载GameObject的接口
    /// 1.会从预加载队列中查找
    /// 2.从Resource目录中进行查找
    /// 
    /// </summary>
    /// <param name="path"> 返回干净的物体
    /// 
    /// </param> 
    static public GameObject LoadGameObject( string path )
    {
        // Unlike the texture loaders, this returns null for a null path instead of failing in
        // ToLower.
        if( path == null )
            return null;

        // Template keys and the runtime cache both use lowercase paths, so callers can pass any
        // casing.
        path = path.ToLower();

        // 优先从预加载库里查找，如果有，则clone出来，并且激活出来
        if( mPreLoadLibMap.ContainsKey( path ) )
        {
            // Clones the inactive template and activates only the clone; the template stays hidden
            // for the next call.
            GameObject retObj = Object.Instantiate( (mPreLoadLibMap[path]).gameObject ) as GameObject;
            retObj.SetActiveRecursively(true);

            return retObj;
        }

        // 使用对象池
        return InternalLoadGameObject( path );
    }

    /// <summary>
    /// Caches the Resources prefab under the lowercased path, so later requests for it instantiate
    /// straight from the cache without calling Resources.Load.
    /// </summary>
    static private GameObject InternalLoadGameObject(string path)
    {
        if( mRuntimeLoadGameObject.ContainsKey(path) )
        {
            return Object.Instantiate(mRuntimeLoadGameObject[path]) as GameObject; 
        }

        GameObject retObj = Resources.Load(path, typeof(GameObject)) as GameObject;

        // A failed load is not cached, so each later request for that path tries Resources.Load
        // again.
        if( !retObj )
            return null;

        mRuntimeLoadGameObject.Add( path , retObj );

        return Object.Instantiate( retObj ) as GameObject;
    }

    /// <summary>
    /// 加载Texture2D
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    static public Texture2D LoadTexture2D(string path)
    {
        // path must be non-null because ToLower is called on it. A preload hit returns the shared
        // Texture2D itself, not a copy.
        path = path.ToLower();

        if( mPreLoadTexMap.ContainsKey( path ) )
        {
            return mPreLoadTexMap[path];
        }

        return Resources.Load( path , typeof(Texture2D)) as Texture2D ;
    }
    /// <summary>
    /// 加载Texture
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    static public Texture LoadTexture(string path)
    {
        // Same lookup as LoadTexture2D but typed as Texture; it shares the same texture map and
        // returns the same instances.
        path = path.ToLower();

        if (mPreLoadTexMap.ContainsKey(path))
        {
            return mPreLoadTexMap[path];
        }

        return Resources.Load(path, typeof(Texture)) as Texture;
    }
    
    /// <summary>
    /// 加载Config
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    static public TextAsset LoadConfig(string path)
    {
        // Loads the asset each time with no caching, and returns null when no TextAsset exists at
        // path.
        TextAsset retAsset = null;
        retAsset = Resources.Load(path, typeof(TextAsset)) as TextAsset;

        if (!retAsset)
            return null;

        return retAsset;
    }
    /// <summary>
    /// 加载一个Ui页面
    /// </summary>
    /// <param name="pageName"></param>
    /// <returns></returns>
    static public GameObject LoadUiPage(string pageName)
    {
        return UiPathManager.Instance().GetUiObject( pageName );
    }
    /// <summary>
    /// The name must match the asset name exactly, case included. Unknown names return null.
    /// </summary>
    static public GameObject LoadUiPageStatic(string pageName)
    {
        if (mUiPageStaticList.ContainsKey(pageName))
        {
            Object src = mUiPageStaticList[pageName];
            GameObject obj = Object.Instantiate(src) as GameObject;
            // Instantiate adds a "(Clone)" suffix to the name, so the prefab's own name is
            // restored for callers that look objects up by name.
            obj.name = src.name;
            return obj;
        }

        return null;
    }
    /// <summary>
    /// 加载一个菜单Ui页面
    /// </summary>
    /// <param name="pageName"></param>
    /// <returns></returns>
    static public GameObject LoadUiMenu(string pageName)
    {
        return UiPathManager.Instance().GetUiObject( pageName );
    }

    /// <summary>
    /// Same as LoadUiPageStatic, but it clones from the UiMenuStatic cache.
    /// </summary>
    static public GameObject LoadUiMenuStatic(string pageName)
    {
        if (mUiMenuStaticList.ContainsKey(pageName))
        {
            Object src = mUiMenuStaticList[pageName];
            GameObject obj = Object.Instantiate(src) as GameObject;
            obj.name = src.name;
            return obj;
        }

        return null;
    }
    /// <summary>
    /// 加载一个Ui Tips页面
    /// </summary>
    /// <param name="pageName"></param>
    /// <returns></returns>
    static public GameObject LoadUiTips(string pageName)
    {
        return UiPathManager.Instance().GetUiObject( pageName );
    }

    /// <summary>
    /// Same as LoadUiPageStatic, but it clones from the UiTipsStatic cache.
    /// </summary>
    static public GameObject LoadUiTipsStatic(string pageName)
    {
        if (mUiTipsStaticList.ContainsKey(pageName))
        {
            Object src = mUiTipsStaticList[pageName];
            GameObject obj = Object.Instantiate(src) as GameObject;
            obj.name = src.name;
            return obj;
        }

        return null;
    }
}
