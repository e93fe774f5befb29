/*
 * A weather trigger whose tag TWeaLeaf1 is the name TOTWeatherEx passes to WeatherManager.
 */
using System;
using System.Runtime.CompilerServices;

[System.Serializable]
public class TOTWeaLeaf : TOTWeatherEx {
	public TOTWeaLeaf() {
		mTag = "TWeaLeaf1";
	}
}
