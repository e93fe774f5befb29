/*
 * Groups a text background box and two labels for a character's name and description, registering
 * all three as children.
 */
using UnityEngine; 
using System; 

[System.Serializable] 
public class CharacterBottomPad : UiControl 
{ 
	public UiBox mTextBg; 
	public UiLabel mCharaName; 
	public UiLabel mCharaDesc; 

	public CharacterBottomPad()  
	{ 

	} 

	public override void CreateChild() 
	{ 
		AddChild(mTextBg); 
		AddChild(mCharaName);
		AddChild(mCharaDesc);
	} 
} 
