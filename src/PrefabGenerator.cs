using System;
using UnityEngine;

// Effect part placed on effect prefabs (scene data); effects switch it on and off with their animation.
[Serializable]
public class PrefabGenerator : MonoBehaviour
{
}
