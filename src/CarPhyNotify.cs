/*
 * Receives notifications from the car physics and forwards drift state, ground tag, collision and
 * speed-up events to the bound craft. Drift end and crash events are also reported to the combo
 * collector. Initialize binds the craft and Terminate clears it; while no craft is bound, every
 * craft notification returns early. Weather notifications drive scene effects without needing a
 * craft.
 */
using UnityEngine;
using Boo.Lang;
using System;

[System.Serializable]
public class CarPhyNotify : CarPhy.ICarPhyNotify
{
	private CraftBase mCraftBase = null;
	private Color     COLOR;
	public CarPhyNotify()
	{
		COLOR = Color.red;
	}

	public virtual void Terminate()
	{
		mCraftBase = null;
	}

	public virtual void Initialize(CraftBase craftBase)
	{
		mCraftBase = craftBase;
	}

	public virtual void NotifyCarState(CarPhy.ECAR_STATE state)
	{
		if( mCraftBase == null )
		{
			return;
		}

		switch( (int)state )
		{
		// State 1000 ends a drift: the drift flag is cleared, the combo collector is told, and
		// drift speed-up stops. State 1001 starts a drift, and other states are ignored.
		case 1000:
			mCraftBase.SetDriftState( false , true , state );

			ComboDataCollector.Instance().OnCraftDriftEnd();

			mCraftBase.StopDriftSpeedUp();
			break;
		case 1001:
			mCraftBase.SetDriftState( true , false , state );
			break;
		}
	}

	public virtual void NotifyCurrentGroundTag(string tag)
	{
		if( mCraftBase == null )
		{
			return;
		}

		mCraftBase.OnTagChange( tag );
	}

	public virtual void NotifyCarCollider(Collision onePoint)
	{
		if( mCraftBase == null )
		{
			return;
		}

		mCraftBase.OnCarCollider( onePoint );

		ComboDataCollector.Instance().OnCraftCrash();
	}

	public virtual void NotifyCarSpeedUpType(CarPhy.ESPEEDUP_TYPE type)
	{
		if( mCraftBase == null )
		{
			return;
		}

		mCraftBase.OnSpeedUp( type );
	}

	public virtual void NotifyChangeWeather( Color color )
	{
		// A clear color suspends scene effects and red resumes them; any other color leaves them
		// unchanged.
		if( Color.clear == color )
		{
			SceneDirectorManager.Instance().Suspend( ESCENE_EFFECT_CONTROL_TYPE.SceneEffect );
		}
		else if( color == COLOR )
		{
			SceneDirectorManager.Instance().Resume( ESCENE_EFFECT_CONTROL_TYPE.SceneEffect );
		}
	}

	public virtual void NotifyCollision()
	{
	}
}
