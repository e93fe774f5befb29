/*
 * Three CraftBase subclasses that differ only in the controller they create and the physics type
 * number they pass to the base. Each static CreateObj looks up the CraftData by id, loads its
 * low-detail or full prefab and wraps the prefab's transform. It logs an error and returns null
 * when the data or the prefab is missing. The replay variant defaults to the low-detail prefab,
 * and the two trace variants default to the full one.
 */
using UnityEngine;
using System;
using CarPhy;

[Serializable]
public class RepPlayerCraft : CraftBase
{
	/// <summary>
	/// Set in the constructor body, which runs after the base constructor; a CreateController call
	/// made from inside the base constructor would still see 0.
	/// </summary>
	protected int mRepID = 0;

	protected RepPlayerCraft(Transform tranform, CraftData craftData, int phsType, int rep)
            : base(tranform, craftData, phsType)
	{
        mRepID          = rep;
	}

	public static RepPlayerCraft CreateObj(int id, int rep)
	{
		// Defaults to the low-detail prefab.
		return CreateObj(id, rep, true);
	}

	public static RepPlayerCraft CreateObj( int id, int rep, bool low)
	{
		CraftData craftData			= Singleton<CraftDataManager>.Instance().GetData(id);
		if (craftData == null)
		{
			Debug.LogError("can not found craft: " + id);

			return null;
		}

		// When low is true, the low-detail path is used, otherwise the full one.
		string prefabPath		= low ? craftData.GetLowPrefabPath() : craftData.GetPrefabPath();
		GameObject prefabObj	= ObjectLoader.LoadGameObject(prefabPath);
		if (!prefabObj)
		{
			Debug.LogError("can not found AiPlayerCraft: " + prefabPath);
			
			return null;
		}
		
        RepPlayerCraft aiPlayerCraft	= new RepPlayerCraft(prefabObj.transform, craftData, 1, rep);

		return aiPlayerCraft;
	}

	protected override ControllerBase CreateController()
	{
        // Hands the stored replay id to the controller.
        return new RepController(this, mRepID);
	}
}

[Serializable]
public class TraceAIPlayerCraft : CraftBase
{
	protected TraceAIPlayerCraft(Transform tranform, CraftData craftData, int phsType) : base(tranform, craftData, phsType)
	{
	}

	public static TraceAIPlayerCraft CreateObj(int id)
	{
		// Defaults to the full prefab, the opposite of the RepPlayerCraft overload.
		return CreateObj(id, false);
	}

	public static TraceAIPlayerCraft CreateObj(int id, bool low)
	{
		CraftData craftData			= Singleton<CraftDataManager>.Instance().GetData(id);
		if (craftData == null)
		{
			Debug.LogError("can not found craft: " + id);

			return null;
		}
		
		string prefabPath		= low ? craftData.GetLowPrefabPath() : craftData.GetPrefabPath();
		GameObject prefabObj	= ObjectLoader.LoadGameObject(prefabPath);
		if (!prefabObj)
		{
			Debug.LogError("can not found AiPlayerCraft: " + prefabPath);
			
			return null;
		}

        // Only the first MeshRenderer found in the hierarchy is changed. Reading .material gives
        // that renderer its own material instance, so the shader swap does not affect the shared
        // asset.
        MeshRenderer mrMesh = prefabObj.transform.GetComponentInChildren<MeshRenderer>();
        if (mrMesh)
        {
            mrMesh.material.hideFlags = HideFlags.DontSave;
            mrMesh.material.shader = Shader.Find("Mobile/VertexLit");
        }

        // Physics type 3, compared with 1 for replays and 0 for the host trace craft.
        TraceAIPlayerCraft aiPlayerCraft	= new TraceAIPlayerCraft(prefabObj.transform, craftData, 3);

		return aiPlayerCraft;
	}

	protected override ControllerBase CreateController()
	{
		return new TraceAIController(this);
	}
}

[Serializable]
public class TraceHostPlayerPlayerCraft : CraftBase
{
	protected TraceHostPlayerPlayerCraft(Transform tranform, CraftData craftData, int phsType) : base(tranform, craftData, phsType)
	{
	}

	public static TraceHostPlayerPlayerCraft CreateObj(int id)
	{
		return CreateObj(id, false);
	}

	public static TraceHostPlayerPlayerCraft CreateObj(int id, bool low)
	{
		CraftData craftData			= Singleton<CraftDataManager>.Instance().GetData(id);
		if (craftData == null)
		{
			Debug.LogError("can not found craft: " + id);

			return null;
		}
		
		string prefabPath		= low ? craftData.GetLowPrefabPath() : craftData.GetPrefabPath();
		GameObject prefabObj	= ObjectLoader.LoadGameObject(prefabPath);
		if (!prefabObj)
		{
			Debug.LogError("can not found AiPlayerCraft: " + prefabPath);
			
			return null;
		}
		
		// Unlike TraceAIPlayerCraft, this craft's material and shader are left unchanged.
		TraceHostPlayerPlayerCraft aiPlayerCraft	= new TraceHostPlayerPlayerCraft(prefabObj.transform, craftData, 0);

		return aiPlayerCraft;
	}

	protected override ControllerBase CreateController()
	{
        return new TraceHostPlayerController(this);
	}
}
