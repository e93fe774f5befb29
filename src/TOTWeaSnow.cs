/*
 * A weather trigger whose tag TWeaSnow1 is the name TOTWeatherEx passes to WeatherManager.
 */
using System;
using System.Runtime.CompilerServices;

[System.Serializable]
public class TOTWeaSnow : TOTWeatherEx {
	public TOTWeaSnow() {
		mTag = "TWeaSnow1";
	}
}
