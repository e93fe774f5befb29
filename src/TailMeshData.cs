/*
 * Builds a trail mesh from growing lists, where each unit is a cross-section of mUnitNum vertices
 * appended at the end, so the oldest units sit at the front. Each UpdateData drops expired or
 * excess units, lets a subclass spawn and move vertices, sets fade colours and ages every unit.
 * TMDFlat adds a two-vertex slice on every update and spreads each pair apart. TMDPipe uses five
 * vertices per unit and moves each along its entry in mDirections.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TMDFlat : TailMeshData
{
    public TMDFlat(Transform attachPoint, float initSize, float divergeSpeed, float lifeTime, float maxUnit)
    {
        this.Initialzie(2, attachPoint, initSize, divergeSpeed, lifeTime, maxUnit);
    }

    /// <summary>
    /// Adds one unit: two white points mInitSize to each side of the attach point along its local x
    /// axis. V is the number of units so far over mMaxUnit, so the first pair gets 1/100 = 0.01
    /// when mMaxUnit is 100.
    /// </summary>
    protected override void CheckSpawn()
    {
        Vector3 leftPoint = this.mAttachPoint.TransformPoint(Vector3.left * this.mInitSize);
        Vector3 rightPoint = this.mAttachPoint.TransformPoint(Vector3.left * -this.mInitSize);
        this.mVertices.Add(leftPoint);
        this.mVertices.Add(rightPoint);
        this.mColors.Add(Color.white);
        this.mColors.Add(Color.white);
        this.mUV.Add(new Vector2(0f, ((this.mVertices.Count / 2f) / ((float)this.mMaxUnit)) * 1f));
        this.mUV.Add(new Vector2(1f, ((this.mVertices.Count / 2f) / ((float)this.mMaxUnit)) * 1f));
        // From the second pair on, two triangles join the previous pair to the new one; with 4
        // vertices they are (0,1,2) and (1,3,2). Unit i's six indices therefore start at (i − 1) ×
        // 6.
        if (this.mVertices.Count > 2)
        {
            this.mTriangles.Add(this.mVertices.Count - 4);
            this.mTriangles.Add(this.mVertices.Count - 3);
            this.mTriangles.Add(this.mVertices.Count - 2);
            this.mTriangles.Add(this.mVertices.Count - 3);
            this.mTriangles.Add(this.mVertices.Count - 1);
            this.mTriangles.Add(this.mVertices.Count - 2);
        }
        this.mUnitLife.Add(0f);
    }

    /// <summary>
    /// Each odd index pairs with the vertex before it. Both move apart along the line between them
    /// by mDivergeSpeed × deltaTime, so each slice widens by twice that amount per update.
    /// </summary>
    protected override void CheckMotion(float deltaTime)
    {
        for (int i = 0; i < this.mVertices.Count; i++)
        {
            if ((i % 2) != 0)
            {
                Vector3 normalized = this.mVertices[i] - this.mVertices[i - 1];
                normalized.Normalize();
                Vector3 offset = (normalized * this.mDivergeSpeed) * deltaTime;
                this.mVertices[i] = this.mVertices[i] + offset;
                this.mVertices[i - 1] = this.mVertices[i - 1] - offset;
            }
        }
    }
}

[Serializable]
public class TMDPipe : TailMeshData
{
    /// <summary>
    /// This list is kept index-aligned with mVertices. CheckMotion reads one entry per vertex, and
    /// OnRemoveVertex removes the matching entry, so it needs at least as many entries as there are
    /// vertices.
    /// </summary>
    protected List<Vector3> mDirections;

    public TMDPipe(Transform attachPoint, float initSize, float divergeSpeed, float lifeTime, float maxUnit)
    {
        this.mDirections = new List<Vector3>();
        this.Initialzie(5, attachPoint, initSize, divergeSpeed, lifeTime, maxUnit);
    }

    protected override void OnRemoveVertex(int i)
    {
        this.mDirections.RemoveAt(i);
    }

    protected override void CheckSpawn()
    {
    }

    protected override void CheckMotion(float deltaTime)
    {
        for (int i = 0; i < this.mVertices.Count; i++)
        {
            Vector3 offset = this.mDirections[i] * this.mDivergeSpeed * deltaTime;
            this.mVertices[i] = this.mVertices[i] + offset;
        }
    }
}

[Serializable]
public class TailMeshData
{
    public List<Vector3> mVertices;
    public List<Color> mColors;
    public List<Vector2> mUV;
    public List<int> mTriangles;
    protected List<float> mUnitLife;
    protected int mUnitNum;
    protected Transform mAttachPoint;
    protected float mDivergeSpeed;
    protected int mMaxUnit;
    protected float mInitSize;
    protected float mLifeTime;
    public bool mIsSpawnEnable;
    public bool mIsDead;

    public TailMeshData()
    {
        this.mVertices = new List<Vector3>();
        this.mColors = new List<Color>();
        this.mUV = new List<Vector2>();
        this.mTriangles = new List<int>();
        this.mUnitLife = new List<float>();
        this.mDivergeSpeed = 0.1f;
        this.mMaxUnit = 100;
        this.mInitSize = 0.1f;
        this.mLifeTime = 1f;
        this.mIsSpawnEnable = true;
    }

    /// <summary>
    /// Stores the shape settings only; the lists come from the constructor and fill through
    /// spawning. maxUnit is truncated to an int.
    /// </summary>
    public virtual void Initialzie(int unitNum, Transform attachPoint, float initSize, float divergeSpeed, float lifeTime, float maxUnit)
    {
        this.mUnitNum = unitNum;
        this.mAttachPoint = attachPoint;
        this.mInitSize = initSize;
        this.mDivergeSpeed = divergeSpeed;
        this.mLifeTime = lifeTime;
        this.mMaxUnit = (int)maxUnit;
    }

    /// <summary>
    /// A trail that has stopped spawning dies once two or fewer vertices remain. Ageing runs last,
    /// so units spawned on this call are coloured at life 0.
    /// </summary>
    public virtual void UpdateData(float deltaTime)
    {
        if (!this.mIsDead)
        {
            if (!this.mIsSpawnEnable && (this.mVertices.Count <= 2))
            {
                this.mIsDead = true;
            }
            else
            {
                this.CheckDeath();
                if (this.mIsSpawnEnable)
                {
                    this.CheckSpawn();
                }
                this.CheckMotion(deltaTime);
                this.CheckColor();
                this.CheckLifeTime(deltaTime);
            }
        }
    }

    protected virtual void CheckLifeTime(float deltaTime)
    {
        for (int i = 0; i < this.mUnitLife.Count; i++)
        {
            this.mUnitLife[i] += deltaTime;
        }
    }

    protected virtual void OnRemoveVertex(int i)
    {
    }

    /// <summary>
    /// Expired units always form a prefix, because every unit ages by the same step and new units
    /// are appended at the end. For unit i, this removes the vertices from i × mUnitNum onward and
    /// the triangle indices from i × trianglesPerUnit onward, clipped to the list length.
    /// </summary>
    protected virtual void CheckDeath()
    {
        List<int> deadUnits = new List<int>();
        List<int> deadVertices = new List<int>();
        List<int> deadTriangles = new List<int>();
        for (int i = 0; i < this.mUnitLife.Count; i++)
        {
            if (this.mUnitLife[i] >= this.mLifeTime)
            {
                deadUnits.Add(i);
                for (int j = 0; j < this.mUnitNum; j++)
                {
                    deadVertices.Add((i * this.mUnitNum) + j);
                }
                // For TMDFlat (mUnitNum 2) this is 6: the two triangles joining that unit to the
                // next one.
                int trianglesPerUnit = ((this.mUnitNum - 1) * 2) * 3;
                for (int k = 0; k < trianglesPerUnit; k++)
                {
                    int triangleIndex = (i * trianglesPerUnit) + k;
                    if (triangleIndex < this.mTriangles.Count)
                    {
                        deadTriangles.Add(triangleIndex);
                    }
                }
            }
        }
        // Removal runs from the highest index down, so the indices still waiting to be removed are
        // not shifted.
        for (int i = deadUnits.Count - 1; i >= 0; i--)
        {
            this.mUnitLife.RemoveAt(deadUnits[i]);
        }
        for (int i = deadVertices.Count - 1; i >= 0; i--)
        {
            this.mVertices.RemoveAt(deadVertices[i]);
            this.mColors.RemoveAt(deadVertices[i]);
            this.mUV.RemoveAt(deadVertices[i]);
            this.OnRemoveVertex(deadVertices[i]);
        }
        for (int i = deadTriangles.Count - 1; i >= 0; i--)
        {
            this.mTriangles.RemoveAt(deadTriangles[i]);
        }
        // The remaining triangles refer to vertices behind the removed prefix, so each index drops
        // by the number of vertices removed. Example with three flat units: removing unit 0
        // deletes vertices 0–1 and indices 0–5, and (2,3,4,3,5,4) becomes (0,1,2,1,3,2).
        for (int i = 0; i < this.mTriangles.Count; i++)
        {
            this.mTriangles[i] = this.mTriangles[i] - deadVertices.Count;
        }
        // The oldest units beyond mMaxUnit are trimmed the same way, using unit indices 0 to
        // overflow − 1.
        int unitCount = this.mVertices.Count / this.mUnitNum;
        if (unitCount > this.mMaxUnit)
        {
            int overflow = unitCount - this.mMaxUnit;
            List<int> overflowUnits = new List<int>();
            List<int> overflowVertices = new List<int>();
            List<int> overflowTriangles = new List<int>();
            for (int i = 0; i < overflow; i++)
            {
                overflowUnits.Add(i);
                for (int j = 0; j < this.mUnitNum; j++)
                {
                    overflowVertices.Add((i * this.mUnitNum) + j);
                }
                int trianglesPerUnit = ((this.mUnitNum - 1) * 2) * 3;
                for (int k = 0; k < trianglesPerUnit; k++)
                {
                    int triangleIndex = (i * trianglesPerUnit) + k;
                    if (triangleIndex < this.mTriangles.Count)
                    {
                        overflowTriangles.Add(triangleIndex);
                    }
                }
            }
            for (int i = overflowUnits.Count - 1; i >= 0; i--)
            {
                this.mUnitLife.RemoveAt(overflowUnits[i]);
            }
            for (int i = overflowVertices.Count - 1; i >= 0; i--)
            {
                this.mVertices.RemoveAt(overflowVertices[i]);
                this.mColors.RemoveAt(overflowVertices[i]);
                this.mUV.RemoveAt(overflowVertices[i]);
                this.OnRemoveVertex(overflowVertices[i]);
            }
            for (int i = overflowTriangles.Count - 1; i >= 0; i--)
            {
                this.mTriangles.RemoveAt(overflowTriangles[i]);
            }
            for (int i = 0; i < this.mTriangles.Count; i++)
            {
                this.mTriangles[i] = this.mTriangles[i] - overflowVertices.Count;
            }
        }
    }

    protected virtual void CheckSpawn()
    {
    }

    protected virtual void CheckMotion(float deltaTime)
    {
    }

    protected virtual void CheckColor()
    {
        float fadeRatio = 0.25f;
        // This is the same fade as the fixed-size trail: full alpha until the last quarter of
        // life, then alpha = remaining fraction × 4.
        for (int i = 0; i < this.mUnitLife.Count; i++)
        {
            float alpha = (this.mLifeTime - this.mUnitLife[i]) / this.mLifeTime;
            if (alpha <= fadeRatio)
            {
                alpha *= 1f / fadeRatio;
            }
            else
            {
                alpha = 1f;
            }
            for (int j = 0; j < this.mUnitNum; j++)
            {
                this.mColors[(i * this.mUnitNum) + j] = new Color(1f, 1f, 1f, alpha);
            }
        }
    }
}
