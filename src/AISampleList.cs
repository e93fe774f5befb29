using System;
using UnityEngine;

/// <summary>
/// The AI path of the current race (one lap from the start checkpoint), shared by all AI cars.
/// </summary>
[Serializable]
public class AISampleList
{
	private static AISampleList mInstance;
	private AISampleInfo[] mSamples = new AISampleInfo[0];
	private int mVersion;

	public static AISampleList Instance()
	{
		if (mInstance == null)
			mInstance = new AISampleList();
		return mInstance;
	}

	public virtual void LoadSample(AISampleInfo[] samples)
	{
		mSamples = samples ?? new AISampleInfo[0];
		mVersion++;
	}

	public virtual void Clear()
	{
		mSamples = new AISampleInfo[0];
		mVersion++;
	}

	// Changes each time the path is loaded or cleared.
	public virtual int Version
	{
		get { return mVersion; }
	}

	public virtual int SampleCount
	{
		get { return mSamples.Length; }
	}

	public virtual AISampleInfo GetSample(int index)
	{
		if (mSamples.Length == 0) return null;
		return mSamples[((index % mSamples.Length) + mSamples.Length) % mSamples.Length];
	}

	// The index of the sample nearest to pos.
	public virtual int GetNearestIndex(Vector3 pos)
	{
		int best = 0;
		float bestDist = float.MaxValue;
		for (int i = 0; i < mSamples.Length; i++)
		{
			float d = (mSamples[i].mPosition - pos).sqrMagnitude;
			if (d < bestDist)
			{
				bestDist = d;
				best = i;
			}
		}
		return best;
	}
}
