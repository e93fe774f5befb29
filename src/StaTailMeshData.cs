/*
 * Holds fixed-size mesh buffers for a fading trail, laid out as mMaxUnit rows of mUnitNum vertices
 * each. Initialzie sizes the arrays and builds every triangle once. After that, UpdateData runs
 * the death, spawn, motion, colour and ageing steps on each call. The spawn and motion steps are
 * empty here, so subclasses must supply them. The live count covers the first rows only.
 */
using System;
using UnityEngine;

[Serializable]
public class StaTailMeshData
{
    public Vector3[] mVertices;
    public Color[] mColors;
    public Vector2[] mUV;
    public int[] mTriangles;
    protected float[] mUnitLife;
    protected int mVecticesCount;
    protected int mTrianglesCount;
    protected int mCurrentLiveUnitsCount;
    protected int mUnitNum;
    protected Transform mAttachPoint;
    protected float mDivergeSpeed;
    protected int mMaxUnit;
    protected float mInitSize;
    protected float mLifeTime;
    public bool mIsSpawnEnable;
    public bool mIsDead;
    protected int mFrequency;
    protected int mCurrentmFrequencyCount;
    protected uint mTotalSpawnCount;

    public StaTailMeshData()
    {
        this.mDivergeSpeed = 0.1f;
        this.mMaxUnit = 100;
        this.mInitSize = 0.1f;
        this.mLifeTime = 1f;
        this.mIsSpawnEnable = true;
    }

    /// <summary>
    /// attachPoint must be non-null, since every vertex starts at its position with a clear colour.
    /// maxUnit is truncated to an int. Example: unitNum 2 and maxUnit 100 give 200 vertices and (1
    /// × 99) × 6 = 594 triangle indices.
    /// </summary>
    public virtual void Initialzie(int unitNum, Transform attachPoint, float initSize, float divergeSpeed, float lifeTime, float maxUnit, int freq)
    {
        this.mUnitNum = unitNum;
        this.mAttachPoint = attachPoint;
        this.mInitSize = initSize;
        this.mDivergeSpeed = divergeSpeed;
        this.mLifeTime = lifeTime;
        this.mMaxUnit = (int)maxUnit;
        this.mVecticesCount = this.mUnitNum * this.mMaxUnit;
        this.mTrianglesCount = ((this.mUnitNum - 1) * (this.mMaxUnit - 1)) * 6;
        this.mCurrentLiveUnitsCount = 0;
        this.mFrequency = freq;
        this.mCurrentmFrequencyCount = this.mFrequency;
        this.mTotalSpawnCount = 0;
        this.mVertices = new Vector3[this.mVecticesCount];
        this.mColors = new Color[this.mVecticesCount];
        this.mUV = new Vector2[this.mVecticesCount];
        for (int i = 0; i < this.mVecticesCount; i++)
        {
            this.mVertices[i] = this.mAttachPoint.position;
            this.mColors[i] = Color.clear;
            this.mUV[i] = Vector2.zero;
        }
        this.mUnitLife = new float[this.mMaxUnit];
        for (int j = 0; j < this.mMaxUnit; j++)
        {
            this.mUnitLife[j] = 0f;
        }
        this.mTriangles = new int[this.mTrianglesCount];
        // Each quad joins columns c and c+1 of rows r and r+1 using the triangles (topLeft,
        // bottomLeft, topRight) and (topRight, bottomLeft, bottomRight). For unitNum 2, row 0
        // gives 0,2,1,1,2,3.
        for (int row = 0; row < (this.mMaxUnit - 1); row++)
        {
            for (int column = 0; column < (this.mUnitNum - 1); column++)
            {
                int rowStart = row * this.mUnitNum;
                int topLeft = rowStart + column;
                int topRight = topLeft + 1;
                int bottomLeft = ((row + 1) * this.mUnitNum) + column;
                int bottomRight = bottomLeft + 1;
                int quadIndex = (row * (this.mUnitNum - 1)) + column;
                this.mTriangles[(quadIndex * 6) + 0] = topLeft;
                this.mTriangles[(quadIndex * 6) + 1] = bottomLeft;
                this.mTriangles[(quadIndex * 6) + 2] = topRight;
                this.mTriangles[(quadIndex * 6) + 3] = topRight;
                this.mTriangles[(quadIndex * 6) + 4] = bottomLeft;
                this.mTriangles[(quadIndex * 6) + 5] = bottomRight;
            }
        }
    }

    /// <summary>
    /// Marks the trail dead once spawning is off and at most one unit is live; from then on it does
    /// nothing. Ageing runs last, so a unit spawned on this call is coloured at life 0. A unit that
    /// reaches mLifeTime is counted out on the next call.
    /// </summary>
    public virtual void UpdateData(float deltaTime)
    {
        if (!this.mIsDead)
        {
            if (!this.mIsSpawnEnable && (this.mCurrentLiveUnitsCount <= 1))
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
        for (int i = 0; i < this.mCurrentLiveUnitsCount; i++)
        {
            this.mUnitLife[i] += deltaTime;
        }
    }

    protected virtual void OnRemoveVertex(int i)
    {
    }

    /// <summary>
    /// Counts the expired units among the live ones and lowers the live count by that many. The
    /// arrays themselves are not moved.
    /// </summary>
    protected virtual void CheckDeath()
    {
        int deadCount = 0;
        for (int i = 0; i < this.mCurrentLiveUnitsCount; i++)
        {
            if (this.mUnitLife[i] >= this.mLifeTime)
            {
                deadCount++;
            }
        }
        this.mCurrentLiveUnitsCount -= deadCount;
    }

    protected virtual void CheckSpawn()
    {
    }

    protected virtual void CheckMotion(float deltaTime)
    {
    }

    /// <summary>
    /// Alpha is the fraction of life remaining, held at 1 until the last 25% and then multiplied by
    /// 4. With mLifeTime 1, life 0.5 gives 1 and life 0.9 gives 0.1 × 4 = 0.4. Every vertex in the
    /// unit's row gets that alpha.
    /// </summary>
    protected virtual void CheckColor()
    {
        float fadeRatio = 0.25f;
        for (int i = 0; i < this.mCurrentLiveUnitsCount; i++)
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
