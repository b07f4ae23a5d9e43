/*
 * Declares a parameterless callback delegate and an enum of transition kinds.
 */
using UnityEngine;

public delegate void Callback();
public enum TRANSITION_TYPE {POSITION, ROTATION, COLOR, SCALE}
