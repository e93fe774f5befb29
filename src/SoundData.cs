/*
 * Holds the AudioClip slots that SoundManager loads by reflection. The i-th public field returned
 * by GetFields fills index i of the matching ESnd enum, so the fields' order and count need to
 * follow that enum. An empty slot falls back to the Resources path "Sound/" plus the field name,
 * so renaming a field changes which asset it loads. The readonly None field sits at slot 0, which
 * is not loaded from Resources.
 */
using UnityEngine;

[System.Serializable]
public class SndCharacterSound
{
		/// <summary>
		/// Left unassigned, so slot 0, the None value, carries no clip.
		/// </summary>
		public readonly AudioClip None;
		public AudioClip XiongDa;
		public AudioClip XiongEr;
		public AudioClip XiaoXiongDa;
		public AudioClip YeRenXiongDa;
		public AudioClip XiaoXueXiong;
		public AudioClip XiaoXiongEr;
		public AudioClip DaGuangTou;
		public AudioClip JiJi;
}

[System.Serializable]
public class SndBgMusic
{
		public readonly AudioClip None;
		public AudioClip MainMenu;
		public AudioClip Music1;
		public AudioClip Music2;
		public AudioClip Music3;
		public AudioClip Boss;
}

[System.Serializable]
public class SndGameSound
{
		public readonly AudioClip None;
		public AudioClip Drift;
		public AudioClip ResetTag;
		public AudioClip Finish;
		public AudioClip NotFinish;
		public AudioClip BeginCountDown_Ding;
		public AudioClip BeginCountDown_Over;
		public AudioClip FinishCountDown_Ding;
		public AudioClip FinishCountDown_Over;
		public AudioClip TaskBeginTips;
		public AudioClip TaskSucceed;
		public AudioClip EngineD;
		public AudioClip EngineC;
		public AudioClip EngineB;
		public AudioClip EngineA;
		public AudioClip SpeedUp;
		public AudioClip SceneSpeedUp;
		public AudioClip SmallJet;
		public AudioClip Collided;
		public AudioClip PickProp;
		public AudioClip Prop_BaoZha;
		public AudioClip Prop_BeiMiaoZhun;
		public AudioClip Prop_DunPai;
		public AudioClip Prop_FeiDanFaShe;
		public AudioClip Prop_Shadow;
		public AudioClip DestroyHinder;
		public AudioClip Begin_Three;
		public AudioClip Begin_Two;
		public AudioClip Begin_One;
		public AudioClip Begin_Go;
		public AudioClip PropHit_GuangTouQiang;
		public AudioClip PropHit_JiJi;
		public AudioClip Home_Welcome;
		public AudioClip Warn_BeAimed;
}

[System.Serializable]
public class SndUiSound
{
		public readonly AudioClip None;
		public AudioClip ButtonClick;
		public AudioClip MainButtonClick;
		public AudioClip ReturnClick;
		public AudioClip Select;
		public AudioClip BeginMatch;
		public AudioClip Disable;
		public AudioClip OK;
		public AudioClip Cancel;
		public AudioClip GetReward;
		public AudioClip Purchase;
		public AudioClip EggMove;
		public AudioClip GetNewPet;
}
