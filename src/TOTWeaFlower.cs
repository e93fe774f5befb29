/*
 * A weather trigger whose tag TWeaFlower1 is the name TOTWeatherEx passes to WeatherManager.
 */
using System;
using System.Runtime.CompilerServices;

[System.Serializable]
public class TOTWeaFlower : TOTWeatherEx {
	public TOTWeaFlower() {
		mTag = "TWeaFlower1";
	}
}
