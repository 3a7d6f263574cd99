/*
 * An empty PropertyAttribute that only tags fields and carries no data.
 */
using UnityEngine;

public class LevelAttribute : PropertyAttribute { }
