/*
 * Declares an empty class marked serializable so Unity can store it.
 */
using UnityEngine;

[System.Serializable]
public class Behave { }
