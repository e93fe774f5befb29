/*
 * A serializable class that declares no members or behaviour.
 */
using System;

[Serializable]
public class UiLRSelection
{
}
