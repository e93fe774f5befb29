/*
 * Assigns layers across object hierarchies and builds 32-bit layer masks from lists of layer
 * numbers.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LayerManager {
	public LayerManager (){
	}
	
	public static void PutObj(GameObject gameObject, int layer) {
		gameObject.layer = layer;
		IEnumerator e = ((IEnumerable)(gameObject.transform)).GetEnumerator();
		while (e.MoveNext()) { Transform trans = (Transform)e.Current;
		
			RecursivePutObj(trans.gameObject, layer);
		}
	}
	
	
	/// <summary>
	/// Only objects with a renderer get the layer, but the recursion visits every child, so
	/// renderers beneath non-rendering nodes are still reached.
	/// </summary>
	static void RecursivePutObj(GameObject gameObject, int layer) {
		if (gameObject.renderer) {
			gameObject.layer = layer;
		}
		IEnumerator e = ((IEnumerable)(gameObject.transform)).GetEnumerator();
		while (e.MoveNext()) { Transform trans = (Transform)e.Current;
		
			RecursivePutObj(trans.gameObject, layer);
		}
	}
	
	
	public static LayerMask CreateInclusiveMask (int[] layers ) {
		int mask = 0x0;
		for (int i = 0; i < layers.Length; i++) {
			// The & 0x1f keeps the shift within 0–31, so layer 40 maps to bit 8. Example: layers
			// {8, 12} give 0x1100, and CreateExclusiveMask returns the complement of that value.
			mask |= 1 << (layers[i] & 0x1f);
		}
		return (LayerMask)mask;
	}
	
	
	public static LayerMask CreateExclusiveMask (int[] layers ) {
	int mask = 0x0;
		for (int i = 0; i < layers.Length; i++) {
			mask |= 1 << (layers[i] & 0x1f);
		}
		return (LayerMask)~mask;
	}
}
