/*
 * Sets up a TOCEffect with tag TSlowDown1 and the template at ZO_START_ID offset 11.
 */
using System;
using System.Runtime.CompilerServices;

[System.Serializable]
public class TOCSlowDown1 : TOCEffect {
	public TOCSlowDown1() {
		mTag = "TSlowDown1";
		mColliderEffectTemplateID = EffectFactory.ZO_START_ID + 11;
	}
}
