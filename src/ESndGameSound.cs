// Index i names field i of SndGameSound, whose clips SoundManager loads by position.
public enum ESndGameSound
{
	None, Drift, ResetTag, Finish, NotFinish, BeginCountDown_Ding, BeginCountDown_Over,
	FinishCountDown_Ding, FinishCountDown_Over, TaskBeginTips, TaskSucceed,
	EngineD, EngineC, EngineB, EngineA, SpeedUp, SceneSpeedUp, SmallJet, Collided, PickProp,
	Prop_BaoZha, Prop_BeiMiaoZhun, Prop_DunPai, Prop_FeiDanFaShe, Prop_Shadow, DestroyHinder,
	Begin_Three, Begin_Two, Begin_One, Begin_Go, PropHit_GuangTouQiang, PropHit_JiJi,
	Home_Welcome, Warn_BeAimed,
	_size
}
