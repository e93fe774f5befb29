/*
 * A weather trigger whose tag TWeaFire1 is the name TOTWeatherEx passes to WeatherManager.
 */
using System;
using System.Runtime.CompilerServices;

[System.Serializable]
public class TOTWeaFire : TOTWeatherEx {
	public TOTWeaFire() {
		mTag = "TWeaFire1";
	}
}
