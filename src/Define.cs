/*
 * Holds serializable UI page settings: how a page aligns and sizes itself, its initial display
 * flags, and how its background is drawn. Each class's parameterless constructor fills in
 * defaults. UiPageResolution and UiPageProperty also have copy constructors. UiPageProperty's copy
 * builds new nested UiScale and UiPageResolution objects from the source rather than sharing the
 * source's references.
 */
using System;
using UnityEngine;

[Serializable]
public class UiPageResolution
{
	/// <summary>
	/// 所占水平空间的类型
	/// </summary>
	public UiPageAlign_Horizontal _AlignHorizontal;

	/// <summary>
	/// 所占垂直空间的类型
	/// </summary>
	public UiPageAlign_Vertical _AlignVertical;

	/// <summary>
	/// 所占水平大小的类型
	/// </summary>
	public UiPageSize_Horizontal _SizeHorizontal;

	/// <summary>
	/// 所占垂直大小的类型
	/// </summary>
	public UiPageSize_Vertical _SizeVertical;

	public UiPageResolution()
	{
		_AlignHorizontal = UiPageAlign_Horizontal.Left;
		_AlignVertical = UiPageAlign_Vertical.Top;
		_SizeHorizontal = UiPageSize_Horizontal.None;
		_SizeVertical = UiPageSize_Vertical.None;
	}

	/// <summary>
	/// Copies all four enum fields, so the new object is independent of the source. A null argument
	/// throws NullReferenceException.
	/// </summary>
	public UiPageResolution(UiPageResolution other)
	{
		this._AlignHorizontal = other._AlignHorizontal;
		this._AlignVertical = other._AlignVertical;
		this._SizeHorizontal = other._SizeHorizontal;
		this._SizeVertical = other._SizeVertical;
	}
}

[Serializable]
public class UiPageProperty
{
	/// <summary>
	/// 初始页面所使用的透明度
	/// </summary>
	public float _Alpha;
	
	/// <summary>
	/// 初始页面缩放比例
	/// </summary>
	public UiScale _Scale;

	/// <summary>
	/// 是否可以随屏幕分辨率缩放
	/// </summary>
	public bool _ScaleWithResolution;
	
	/// <summary>
	/// 是否自动关闭
	/// </summary>
	public bool _AutoClose;
	
	/// <summary>
	/// 是否置顶
	/// </summary>
	public bool _IsAlwaysOnTop;

	/// <summary>
	/// 是否主页面，主页面关闭的时候其子页面会一起关闭销毁
	/// </summary>
	public bool _MainPage;

	/// <summary>
	/// 是否可以穿透鼠标
	/// </summary>
	public bool _PenetrateMouse;

	/// <summary>
	/// 分辨率不同时的缩放方式
	/// </summary>
	public UiPageResolution _ResolutionSetting;

	public UiPageProperty()
	{
		_Alpha 					= 1.0f;
		_Scale 					= new UiScale(0, 0);
		_ScaleWithResolution    = false;
		_AutoClose 				= false;
		_IsAlwaysOnTop 			= false;
		_MainPage 				= false;
		_PenetrateMouse 		= false;
		// Each property object gets its own resolution settings, defaulting to top-left alignment
		// with both size modes set to None.
		_ResolutionSetting   	= new UiPageResolution();
	}

	public UiPageProperty(UiPageProperty other)
	{
		_Alpha 					= other._Alpha;
		_Scale 					= new UiScale(other._Scale);
		_ScaleWithResolution    = other._ScaleWithResolution;
		_AutoClose 				= other._AutoClose;
		_IsAlwaysOnTop 			= other._IsAlwaysOnTop;
		_MainPage 				= other._MainPage;
		_PenetrateMouse 		= other._PenetrateMouse;
		// The resolution settings are rebuilt rather than assigned, so changing the copy's
		// alignment or size mode leaves the source unchanged.
		_ResolutionSetting   	= new UiPageResolution(other._ResolutionSetting);
	}
}

[Serializable]
public class UiBackgroundSetting
{
	public UiBackgroundPrefab _BackgroundPrefab;

	public Texture2D _BackgroundTexture;

	public TexDrawType _BackgroundDrawType;

	public NineSlicing _NineSlicing;

	public UiBackgroundSetting()
	{
		_BackgroundPrefab 		= null;
		_BackgroundTexture 		= null;
		_BackgroundDrawType 	= TexDrawType.Normal;
		// NineSlicing gets a fresh instance here, while the prefab and texture stay null until
		// something assigns them.
		_NineSlicing 			= new NineSlicing();
	}
}
