/*
 * Models one loaded race track. The constructor reads start points, the checkpoint graph and zone
 * points from resource files, and asks for a scene object for each non-null zone point. It then
 * gives each checkpoint reachable from checkpoint 0 its shortest forward distance to 0 (rest
 * distance) and its next-link depth, and sets the lap length. RecalculateCpData, when called,
 * renumbers the checkpoints so the start checkpoint becomes id 0, optionally reverses direction,
 * reruns the distance pass and moves the start points into checkpoint 0's frame. The query methods
 * walk next and prev links by id to find a point, rotation or checkpoint a signed distance along
 * the track, or to test a finished lap.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Level
{
	/// <summary>
	/// Grid positions; after RecalculateCpData they hold world positions derived from offsets local
	/// to checkpoint 0.
	/// </summary>
	private StartPoint[] mStartPointList;
	/// <summary>
	/// Indexed by checkpoint id; the ids in each checkpoint's next and prev links point into this
	/// array.
	/// </summary>
	private CheckPoint[] mCheckPointList;
	private int mFinalCheckpointId;
	private SceneObjectPoint[] mZonePointList;
	private SceneObjectPoint[] mPropPointList;
	private LevelData mLevelData;

	/// <summary>
	/// Shortest distance from checkpoint 0 round to itself; stays at the 999999 sentinel if
	/// checkpoint 0 has no valid next link.
	/// </summary>
	private float mLapLength;

	/// <summary>
	/// Count reported by the checkpoint reader; RecalculateCpData uses it as the modulus, while
	/// GetCpCount uses the array length.
	/// </summary>
	private int mCheckPointCount;
	/// <summary>
	/// Id of the checkpoint the race starts from, in file numbering; RecalculateCpData rotates the
	/// list so this one becomes id 0.
	/// </summary>
	private int mStartPointId;
	private int mFinalAIpointId;

	/// <summary>
	/// Checkpoints must be loaded before CalculateRestDistance runs. Start points come from one
	/// shared file for all levels, while checkpoints and zone points are chosen by the level's
	/// setting name.
	/// </summary>
	public Level(LevelData levelData)
	{
		mLevelData = levelData;
		LoadStartPointFromResource(LevelDataManager.STARTPOINT_FILE_PATH+"allStartPoint");
		LoadCpDataFromResource(LevelDataManager.CHECKPOINT_FILE_PATH+mLevelData.mSettingName);
		LoadZonePointFromResource("config/zonepoints/"+mLevelData.mSettingName);
		CreateZonePointObject();
		CalculateRestDistance();
	}


	public virtual int GeCheckPointCount()
	{
		return mCheckPointCount;
	}
	
	/// <summary>
	/// Returns false and leaves the list as it is when there are no checkpoints or the start id is
	/// outside 0..count-1; with a count of 0 every start id fails this check, so the modulo below
	/// never divides by zero.
	/// </summary>
	public virtual bool RecalculateCpData(bool forward)
	{
		if(mCheckPointList == null) return false;
		if(mStartPointId < 0 || mStartPointId > mCheckPointCount-1)
		{
			DebugLog.Error("Error-Index overflow!!!!!");
			return false;
		}
		// Example with 5 checkpoints and start id 3: new ids 0..4 take the data of old checkpoints
		// 3, 4, 0, 1, 2. Links are copied from the old checkpoint at the same index i, so the
		// id-to-id link pattern stays as loaded while positions and rotations shift.
		List<CheckPoint> tempcps = new List<CheckPoint>();
		int i = 0;
		int c = 0;
		CheckPoint temp = null;
		if(forward)
		{
			for(i=0; i<mCheckPointCount; ++i)
			{
				c = (mStartPointId+i)%mCheckPointCount;
				temp = mCheckPointList[c].Clone();
				// Rest distances only shrink in CalculateRestDistance, so they start high.
				temp.SetRestDistance(RaceHandlerManager.MAX_REST_DISTANCE);
				temp.mNextPoint = mCheckPointList[i].mNextPoint;
				temp.mPrevPoint = mCheckPointList[i].mPrevPoint;
				temp.mID = i;
				tempcps.Add(temp);
			}
		}else
		{
			// Reverse mode swaps next and prev links and turns each rotation 180 degrees about the
			// vertical axis, so checkpoints face the opposite driving direction.
			for(i=0; i<mCheckPointCount; ++i)
			{
				c = (mStartPointId+i)%mCheckPointCount;
				temp = mCheckPointList[c].Clone();
				temp.SetRestDistance(RaceHandlerManager.MAX_REST_DISTANCE);
				temp.mNextPoint = mCheckPointList[i].mPrevPoint;
				temp.mPrevPoint = mCheckPointList[i].mNextPoint;
				temp.mRotation *= Quaternion.Euler(0, 180, 0);
				temp.mID = i;
				tempcps.Add(temp);
			}
		}

		// Rest distances and start point placement both read the new checkpoint 0, so they must
		// run after the array is replaced.
		mCheckPointList = tempcps.ToArray();
		CalculateRestDistance();
		ReCalculateStartPoint(forward);

		return true;
	}


	/// <summary>
	/// Maps a position given in checkpoint 0's local frame to world space with its sideways x
	/// forced to 0, so the result lies on the checkpoint's centre line. Example: checkpoint 0 at
	/// (10,0,0) with identity rotation and pos (3,0,-5) gives (10,0,-5).
	/// </summary>
	public virtual Vector3 ResetStartPointPos(Vector3 pos)
	{
		CheckPoint start = mCheckPointList[0];
		if(start == null)
		{
			return Vector3.zero;
		}

		pos.x = 0;
		Debug.Log(pos);
		return start.mPoint + start.mRotation*pos;
	}



	/// <summary>
	/// Transforms each start point in place from checkpoint 0's local frame to world space and
	/// copies that checkpoint's rotation. Because stored points are overwritten, a second call
	/// would transform them twice; only RecalculateCpData calls it.
	/// </summary>
	private void ReCalculateStartPoint(bool forward)
	{
		CheckPoint start = mCheckPointList[0];
		if(start == null) return;
		for(int i=0; i<mStartPointList.Length; ++i)
		{
			mStartPointList[i].mPoint = start.mPoint + start.mRotation*mStartPointList[i].mPoint;
			mStartPointList[i].mRotation = start.mRotation;
		}
	}


	//load startpoint data
	private void LoadStartPointFromResource(string filepath)
	{
		StartPointReader reader = new StartPointReader();
		mStartPointList = reader.Load(filepath);
		reader.Close();
	}

	//load cp data
	private void LoadCpDataFromResource(string filepath)
	{
		CheckPointReader reader = new CheckPointReader();
		mCheckPointList = reader.Load(filepath);
		mFinalCheckpointId = reader.LoadFinalCheckPointFromResource(filepath);
		mStartPointId = reader.LoadStartCheckPointFromResource(filepath);
		mCheckPointCount = reader.GetCheckPointCount();
		reader.Close();
	}

	private void LoadZonePointFromResource(string filepath)
	{
		SceneObjectPointReader reader = new SceneObjectPointReader();
		mZonePointList = reader.Load(filepath);
		reader.Close();
	}

	/// <summary>
	/// Prop points are not loaded by the constructor; LoadPropPointData triggers this on demand.
	/// </summary>
	private void LoadPropPointFromResource(string filepath)
	{
		SceneObjectPointReader reader = new SceneObjectPointReader();
		mPropPointList = reader.Load(filepath);
		reader.Close();
	}


	//create SceneObject
	private void CreateZonePointObject()
	{
		// Passes only the template id, with mInitPosNRot false, unlike CreateSceneObject, which
		// also passes the point's position and rotation.
		if(mZonePointList == null) return;
		for(int i=0; i<mZonePointList.Length; i++)
		{
			SceneObjectPoint soPoint = mZonePointList[i];
			if(soPoint == null) continue;
			SODesc soDesc = new SODesc();
			soDesc.mTemplateID = soPoint.mTemplateID;
			soDesc.mInitPosNRot = false;
			Singleton<SceneObjectManager>.Instance().CreateSceneObject(soDesc);
		}
	}

	private void CreateSceneObject(SceneObjectPoint soPoint)
	{
		SODesc soDesc = new SODesc();
		soDesc.mTemplateID = soPoint.mTemplateID;
		soDesc.mInitPosition = soPoint.mPoint;
		soDesc.mInitRotation = soPoint.mRotation;
		Singleton<SceneObjectManager>.Instance().CreateSceneObject(soDesc);
	}

	/// <summary>
	/// Root is checkpoint 0. Rest distances spread backward over prev links, each checkpoint
	/// keeping the smallest (edge length + parent's rest distance) seen, which is its shortest
	/// forward path to checkpoint 0. Depths spread forward over next links as hop counts.
	/// </summary>
	private void CalculateRestDistance()
	{
		if(mCheckPointList == null) return;
		if(mCheckPointList.Length <= 0) return;
		CheckPoint root = mCheckPointList[0];
		if(root == null) return;
		root.SetRestDistance(0);
		int i = 0;
		CheckPoint target = null;
		for(i=0; i<root.GetPrevCount(); i++)
		{
			target = GetCpData(root.GetPrevPointId(i));
			if(target == null) continue;
			RecursiveCaculateRestDistance(1, target, root, root);
		}
		root.SetDeepDegree(0);
		for(i=0; i<root.GetNextCount(); i++)
		{
			target = GetCpData(root.GetNextPointId(i));
			if(target == null) continue;
			RecursiveCaculateDeep(1, target, root);
		}

		// Lap length is the shortest loop: for each next neighbour of checkpoint 0, the edge to it
		// plus its rest distance, taking the minimum. Example: edges 20 and 25 with rest distances
		// 480 and 490 give 500.
		mLapLength = 999999.0f;
		for(i=0; i<root.GetNextCount(); i++)
		{
			target = GetCpData(root.GetNextPointId(i));
			if(target == null) continue;
			float len = (root.GetPoint() - target.GetPoint()).magnitude + target.GetRestDistance();
			mLapLength = (len >= mLapLength? mLapLength : len);
		}
	}

	/// <summary>
	/// Recurses through every prev path, not only improving ones, and stops only at the root or a
	/// missing id, so every cycle in the prev links must pass through checkpoint 0. The &lt;= test
	/// needs rest distances to start at or above any real distance, otherwise they are never
	/// lowered.
	/// </summary>
	private void RecursiveCaculateRestDistance(int deep, CheckPoint target, CheckPoint parrent, CheckPoint root)
	{
		if(target == null) return ;
		if(target == root) return ;
		if(parrent == null) return ;
		float len = (target.GetPoint() - parrent.GetPoint()).magnitude + parrent.GetRestDistance();
		if(len <= target.GetRestDistance())
		{
			target.SetRestDistance(len);
		}
		
		for(int i=0; i<target.GetPrevCount(); i++)
		{
			CheckPoint cp = GetCpData(target.GetPrevPointId(i));
			if(cp == null) continue;
			RecursiveCaculateRestDistance(deep+1, cp, target, root);
		}
	}


	/// <summary>
	/// Sets depth to the hop count of the path being walked; on a branching track a checkpoint
	/// reached by several paths keeps the value from the last path visited. Like the rest-distance
	/// pass, it ends only at checkpoint 0 or a missing id.
	/// </summary>
	private void RecursiveCaculateDeep(int deep, CheckPoint target, CheckPoint root)
	{
		if(target == null) return ;
		if(target == root) return ;
		target.SetDeepDegree(deep);
		for(int i=0; i<target.GetNextCount(); ++i)
		{
			CheckPoint cp = GetCpData(target.GetNextPointId(i));
			if(cp == null) continue;
			RecursiveCaculateDeep(deep+1, cp, root);
		}
	}

	/// <summary>
	/// Same as RecursiveCaculateRestDistance but resolves links through GetAICpData, which reads
	/// the same checkpoint array.
	/// </summary>
	private void RecursiveCaculateAIRestDistance(int deep, CheckPoint target, CheckPoint parrent, CheckPoint root)
	{
		if(target == null) return ;
		if(target == root) return ;
		if(parrent == null) return ;
		float len = (target.GetPoint() - parrent.GetPoint()).magnitude + parrent.GetRestDistance();
		if(len <= target.GetRestDistance())
		{
			target.SetRestDistance(len);
		}
		
		for(int i=0; i<target.GetPrevCount(); i++)
		{
			CheckPoint cp = GetAICpData(target.GetPrevPointId(i));
			if(cp == null) continue;
			RecursiveCaculateAIRestDistance(deep+1, cp, target, root);
		}
	}
	
	
	private void RecursiveCaculateAIDeep(int deep, CheckPoint target, CheckPoint root)
	{
		if(target == null) return ;
		if(target == root) return ;
		target.SetDeepDegree(deep);
		for(int i=0; i<target.GetNextCount(); ++i)
		{
			CheckPoint cp = GetAICpData(target.GetNextPointId(i));
			if(cp == null) continue;
			RecursiveCaculateAIDeep(deep+1, cp, root);
		}
	}




	public virtual StartPoint[] GetStartpointList()
	{
		return mStartPointList;
	}

	/// <summary>
	/// Returns null for a missing list or an id outside the array.
	/// </summary>
	public virtual StartPoint GetSpData(int id)
	{
		if(mStartPointList == null || id<0 || id >= mStartPointList.Length) return null;
		return mStartPointList[id];
	}

	public virtual CheckPoint[] GetCheckpointList()
	{
		return mCheckPointList;
	}

	/// <summary>
	/// The null result for ids outside the array is what ends every walk in this class at an
	/// invalid link.
	/// </summary>
	public virtual CheckPoint GetCpData(int id)
	{
		if(mCheckPointList == null || id<0 || id >= mCheckPointList.Length) return null;
		return mCheckPointList[id];
	}

	public virtual int GetCpCount()
	{
		return (mCheckPointList == null? 0:mCheckPointList.Length);
	}

	/// <summary>
	/// True once LoadPropPointData has stored a list; LevelManager uses this to load prop points
	/// only once.
	/// </summary>
	public virtual bool IsLoadProppData()
	{
		return (mPropPointList != null);
	}

	public virtual SceneObjectPoint GetProppData(int id)
	{
		if(mPropPointList == null || id<0 || id >= mPropPointList.Length) return null;
		return mPropPointList[id];
	}

	public virtual int GetProppCount()
	{
		return (mPropPointList == null? 0:mPropPointList.Length);
	}

	/// <summary>
	/// Passes if some chain of next links from checkpoint 0 returns to 0 with every checkpoint in
	/// between in the passed set; one chain suffices on a branching track. Example: ring 0→1→2→0
	/// with passed {1,2} gives true, with {1} gives false.
	/// </summary>
	public virtual bool IsLapCheckPointsAllPassed(HashSet<int> allPassedCheckPointID)
	{
		if(mCheckPointList.Length <= 0) return false;
		
		CheckPoint rootcp = GetCpData(0);
		if(rootcp == null) return false;
		
		for(int i=0; i<rootcp.mNextPoint.Length; ++i)
		{
			if(_RecursiveLapPassedCheck(rootcp.mNextPoint[i], allPassedCheckPointID, 1)) return true;
		}
		
		return false;
	}

	private bool _RecursiveLapPassedCheck(int cpId, HashSet<int> allPassedCheckPointID, int deepCheck)
	{
		// The depth cap of 1000 ends walks that loop through passed checkpoints without reaching
		// 0.
		if(deepCheck > 1000) return false;
		// Reaching id 0 means the loop closed; 0 itself need not be in the set.
		if(cpId == 0) return true;
		if(!allPassedCheckPointID.Contains(cpId)) return false;
		
		CheckPoint cp = GetCpData(cpId);
		if(cp == null) return false;
		
		for(int i=0; i<cp.mNextPoint.Length; ++i)
		{
			if(_RecursiveLapPassedCheck(cp.mNextPoint[i], allPassedCheckPointID, deepCheck+1)) return true;
		}
		
		return false;
	}

	public virtual LevelData GetLevelData()
	{
		return mLevelData;
	}

	public virtual float GetRaceLapLength()
	{
		return mLapLength;
	}



	/// <summary>
	/// Walks forward (distance &gt; 0) or backward (distance &lt; 0) from checkpoint id and returns
	/// the point that far from loc along the track. Distance 0, a bad id, a dead end or 500 steps
	/// without covering the distance all return loc unchanged.
	/// </summary>
	public virtual Vector3 GetLocationFromCheckPoint(int id, Vector3 loc, float distance, bool random)
	{
		Vector3 outloc = loc;
		int count = 0;
		float distanceTotal = 0.0f;
		Vector3 lastLoc = loc;

		if(distance > 0)
		{
			CheckPoint cp = GetCpData(id);
			if(cp == null) return outloc;

			// Each step adds the length of (next point − last location) projected on the segment,
			// the first step measuring from loc rather than from checkpoint id; on overshoot it
			// backs up along the segment. Example: segment (0,0,-2)→(0,0,10), loc at origin,
			// distance 4: total 10, overshoot 6, result (0,0,4).
			while(distanceTotal < distance && count < 500)
			{
				// With random set, any next link may be taken at a branch; otherwise the first one
				// is followed.
				CheckPoint nextCheckPoint = GetCpData(random? cp.RandomNextPointId() : cp.GetNextPointId(0));
				if(nextCheckPoint == null)
				{
					break;
				}

				Vector3 tempDir = nextCheckPoint.mPoint - cp.mPoint;
				tempDir.Normalize();
				distanceTotal += Vector3.Dot(nextCheckPoint.mPoint - lastLoc, tempDir);
				if(distanceTotal >= distance)
				{
					outloc = nextCheckPoint.mPoint - tempDir * (distanceTotal-distance);
					break;
				}

				cp = nextCheckPoint;
				lastLoc = cp.mPoint;

				count++;
			}
		}
		else if(distance < 0)
		{
			// Backward walks start from the checkpoint after id and follow first prev links, so
			// the first segment normally ends at id itself; random only affects that starting
			// choice.
			CheckPoint nextCheckPoint = GetCpData(id);
			if(nextCheckPoint == null) return outloc;
			CheckPoint cp = GetCpData(random? nextCheckPoint.RandomNextPointId() : nextCheckPoint.GetNextPointId(0));
			if(cp == null) return outloc;

			while(distanceTotal > distance && count < 500)
			{
				nextCheckPoint = GetCpData(cp.GetPrevPointId(0));
				if(nextCheckPoint == null)
				{
					break;
				}

				Vector3 tempDir = nextCheckPoint.mPoint - cp.mPoint;
				tempDir.Normalize();
				// Totals go negative as the walk moves back. Example: id at (0,0,-10), its next at
				// (0,0,2), loc at origin, distance -4: the segment gives -10, so the point moves 6
				// back toward the next checkpoint, giving (0,0,-4).
				distanceTotal -= Vector3.Dot(nextCheckPoint.mPoint - lastLoc, tempDir);
				if(distanceTotal <= distance)
				{
					outloc = nextCheckPoint.mPoint - tempDir * (distance-distanceTotal);
					break;
				}
				
				cp = nextCheckPoint;
				lastLoc = cp.mPoint;
				
				count++;
			}
		}

		return outloc;
	}

	/// <summary>
	/// Same walk as GetLocationFromCheckPoint, but returns a half-way blend of the rotations at the
	/// two ends of the segment holding the target point, or identity when no such segment is found.
	/// </summary>
	public virtual Quaternion GetRotationFromCheckPoint(int id, Vector3 loc, float distance, bool random)
	{
		Quaternion outrot = Quaternion.identity;
		int count = 0;
		float distanceTotal = 0.0f;
		Vector3 lastLoc = loc;
		
		if(distance > 0)
		{
			CheckPoint cp = GetCpData(id);
			if(cp == null) return outrot;
			
			while(distanceTotal < distance && count < 500)
			{
				CheckPoint nextCheckPoint = GetCpData(random? cp.RandomNextPointId() : cp.GetNextPointId(0));
				if(nextCheckPoint == null)
				{
					break;
				}
				
				Vector3 tempDir = nextCheckPoint.mPoint - cp.mPoint;
				tempDir.Normalize();
				distanceTotal += Vector3.Dot(nextCheckPoint.mPoint - lastLoc, tempDir);
				if(distanceTotal >= distance)
				{
					outrot = Quaternion.Lerp(cp.mRotation, nextCheckPoint.mRotation, 0.5f);
					break;
				}
				
				cp = nextCheckPoint;
				lastLoc = cp.mPoint;
				
				count++;
			}
		}
		else if(distance < 0)
		{
			CheckPoint nextCheckPoint = GetCpData(id);
			if(nextCheckPoint == null) return outrot;
			CheckPoint cp = GetCpData(random? nextCheckPoint.RandomNextPointId() : nextCheckPoint.GetNextPointId(0));
			if(cp == null) return outrot;
			
			while(distanceTotal > distance && count < 500)
			{
				nextCheckPoint = GetCpData(cp.GetPrevPointId(0));
				if(nextCheckPoint == null)
				{
					break;
				}
				
				Vector3 tempDir = nextCheckPoint.mPoint - cp.mPoint;
				tempDir.Normalize();
				distanceTotal -= Vector3.Dot(nextCheckPoint.mPoint - lastLoc, tempDir);
				if(distanceTotal <= distance)
				{
					outrot = Quaternion.Lerp(cp.mRotation, nextCheckPoint.mRotation, 0.5f);
					break;
				}
				
				cp = nextCheckPoint;
				lastLoc = cp.mPoint;
				
				count++;
			}
		}
		
		return outrot;
	}

	/// <summary>
	/// Same walk again, returning the id of a checkpoint bounding the segment where the target
	/// point falls: the segment's start going forward, its prev end going backward, and the input
	/// id when the walk fails.
	/// </summary>
	public virtual int GetCPIDFromCheckPoint(int id, Vector3 loc, float distance, bool random)
	{
		int outid = id;
		Vector3 outloc = loc;
		int count = 0;
		float distanceTotal = 0.0f;
		Vector3 lastLoc = loc;
		
		if(distance > 0)
		{
			CheckPoint cp = GetCpData(id);
			if(cp == null) return outid;
			
			while(distanceTotal < distance && count < 500)
			{
				CheckPoint nextCheckPoint = GetCpData(random? cp.RandomNextPointId() : cp.GetNextPointId(0));
				if(nextCheckPoint == null)
				{
					break;
				}
				
				Vector3 tempDir = nextCheckPoint.mPoint - cp.mPoint;
				tempDir.Normalize();
				distanceTotal += Vector3.Dot(nextCheckPoint.mPoint - lastLoc, tempDir);
				if(distanceTotal >= distance)
				{
					outloc = nextCheckPoint.mPoint - tempDir * (distanceTotal-distance);
					outid = cp.mID;
					break;
				}
				
				cp = nextCheckPoint;
				lastLoc = cp.mPoint;
				
				count++;
			}
		}
		else if(distance < 0)
		{
			CheckPoint nextCheckPoint = GetCpData(id);
			if(nextCheckPoint == null) return outid;
			CheckPoint cp = GetCpData(random? nextCheckPoint.RandomNextPointId() : nextCheckPoint.GetNextPointId(0));
			if(cp == null) return outid;
			
			while(distanceTotal > distance && count < 500)
			{
				nextCheckPoint = GetCpData(cp.GetPrevPointId(0));
				if(nextCheckPoint == null)
				{
					break;
				}
				
				Vector3 tempDir = nextCheckPoint.mPoint - cp.mPoint;
				tempDir.Normalize();
				distanceTotal -= Vector3.Dot(nextCheckPoint.mPoint - lastLoc, tempDir);
				if(distanceTotal <= distance)
				{
					outloc = nextCheckPoint.mPoint - tempDir * (distance-distanceTotal);
					outid = nextCheckPoint.mID;
					break;
				}
				
				cp = nextCheckPoint;
				lastLoc = cp.mPoint;
				
				count++;
			}
		}
		
		return outid;
	}

	public virtual SceneObjectPoint[] GetPropPointList()
	{
		return mPropPointList;
	}

	/// <summary>
	/// Does nothing when no level data is set; the file is chosen by the level's setting name, as
	/// for zone points.
	/// </summary>
	public virtual void LoadPropPointData()
	{
		if(mLevelData == null) return;
		LoadPropPointFromResource("config/proppoints/"+mLevelData.mSettingName);
	}











	/// <summary>
	/// AI queries share the checkpoint array, so renumbering by RecalculateCpData applies to them
	/// too.
	/// </summary>
	public virtual CheckPoint[] GetAIPointList()
	{
		return mCheckPointList;
	}
	
	public virtual CheckPoint GetAICpData(int id)
	{
		if(mCheckPointList == null || id<0 || id >= mCheckPointList.Length) return null;
		return mCheckPointList[id];
	}


	public virtual int GetFinalCheckPointId()
	{
		return mFinalCheckpointId;
	}

	public virtual int GetFinalAIPointId()
	{
		return mFinalAIpointId;
	}


}
