/*
 * Names Unity layer numbers as constants for GameObject.layer and for LayerManager's masks; each
 * value must lie in 0–31 to fit a 32-bit layer mask.
 */
using System;

[Serializable]
public class Layer {
	[NonSerialized]
	public const int Default = 0;
	[NonSerialized]
	public const int SmallMap = 8;
	[NonSerialized]
	public const int NearObjClipping = 10;
	[NonSerialized]
	public const int FarObjClipping = 11;
	[NonSerialized]
	public const int DynamicObj = 12;
	[NonSerialized]
	public const int SkyBox = 18;
	[NonSerialized]
	public const int Shadow = 19;
	[NonSerialized]
	public const int Pickable = 15;
	[NonSerialized]
	public const int PhsPick = 20;   //检查地面
	[NonSerialized]
	public const int PhsStaCollide = 21; //静态刚体
	[NonSerialized]
	public const int PhsTrigger = 27;
	[NonSerialized]
	public const int PlayerViewPort = 28;
	[NonSerialized]
	public const int Gui = 31;

}
